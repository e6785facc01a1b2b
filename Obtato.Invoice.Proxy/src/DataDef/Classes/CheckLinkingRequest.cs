/*
 * Request body for the linking-check API; it becomes JSON through the base class's Json property.
 */
using System.Runtime.Serialization;
namespace Obtato.Invoice.Proxy.DataDef.Classes
{
   /// <summary>
   /// 突合確認APIリクエスト処理
   /// </summary>
   [DataContract]
   internal class CheckLinkingRequest : LinkingRequestBase
   {
      /// <summary>
      /// データ識別キー
      /// </summary>
      [DataMember(Order = 0, Name = "data_identification_key")]
      public string DataIdentificationKey { get; set; }

      /// <summary>
      /// 事業所名
      /// </summary>
      [DataMember(Order = 1, Name = "office_name")]
      public string OfficeName { get; set; }

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="officeName">事業所名</param>
      /// <param name="dataIdentificationKey">データ識別キー</param>
      public CheckLinkingRequest(string officeName, string dataIdentificationKey)
      {
         // The constructor takes the office name first, but the DataMember Order values serialize
         // data_identification_key before office_name, so the argument order does not decide the
         // JSON key order.
         this.OfficeName = officeName;
         this.DataIdentificationKey = dataIdentificationKey;
      }
   }
}
