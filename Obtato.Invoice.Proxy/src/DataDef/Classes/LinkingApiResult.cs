using Obtato.Invoice.Proxy.DataDef.Enums;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
   /// <summary>
   /// 突合処理の返却情報
   /// </summary>
   public class LinkingApiResult
   {
      /// <summary>
      /// 処理結果
      /// </summary>
      private LinkingResultEnum _result;

      /// <summary>
      /// 処理結果
      /// </summary>
      public LinkingResultEnum Result
      {
         // Set by linking API callers; the two name and key properties are filled only where the
         // result has them.
         get { return _result; }
         set { _result = value; }
      }

      /// <summary>
      /// 紐づけされている事業所名
      /// </summary>
      public string RegisteredOfficeName { get; set; }

      /// <summary>
      /// 紐づけされているデータ識別キー
      /// </summary>
      public string RegisteredDataIdentificationKey { get; set; }
   }


}
