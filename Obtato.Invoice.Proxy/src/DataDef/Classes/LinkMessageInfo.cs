using System;
namespace Obtato.Invoice.Proxy.DataDef.Classes
{
   /// <summary>
   /// リンクメッセージ取得用
   /// </summary>
   internal class LinkMessageInfo
   {
      /// <summary>
      /// メッセージ
      /// </summary>
      public string Message { get; set; }

      /// <summary>
      /// リンクメッセージ
      /// </summary>
      public string LinkMessage { get; set; }

      /// <summary>
      /// リンク先URL
      /// </summary>
      public Uri LinkUri { get; set; }
   }
}
