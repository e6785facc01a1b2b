using System.Runtime.Serialization;
namespace Obtato.Invoice.Proxy.DataDef.Classes
{
   /// <summary>
   /// 突合要求APIリクエスト処理
   /// </summary>
   [DataContract]
   internal class LinkingRequest : LinkingRequestBase
   {
      /// <summary>
      /// 事業所名
      /// </summary>
      [DataMember(Order = 0, Name = "office_name")]
      public string OfficeName { get; set; }

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="officeName">事業所名</param>
      public LinkingRequest(string officeName)
      {
         // Serialized as office_name through the base class Json property.
         this.OfficeName = officeName;
      }
   }
}
