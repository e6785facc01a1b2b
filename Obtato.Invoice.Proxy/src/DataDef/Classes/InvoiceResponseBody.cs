/*
 * Data contract for an invoice API response body that maps snake_case JSON keys to properties.
 * GetLogMessage formats the error-related fields as one log line.
 */
using System.Runtime.Serialization;
using System.Text;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
   /// <summary>
   /// アップロードレスポンスボディ情報
   /// </summary>
   [DataContract]
   internal class InvoiceResponseBody
   {
      /// <summary>
      /// 処理結果ステータス
      /// </summary>
      [DataMember(Order = 0, Name = "status")]
      public string Status { get; set; }

      /// <summary>
      /// 請求書コード
      /// </summary>
      [DataMember(Order = 1, Name = "data_identification_key")]
      public string DataIdentificationKey { get; set; }

      /// <summary>
      /// エラーメッセージ
      /// </summary>
      [DataMember(Order = 2, Name = "message")]
      public string Message { get; set; }

      /// <summary>
      /// 紐づけされている会計事務所名
      /// </summary>
      [DataMember(Order = 3, Name = "registered_office_name")]
      public string RegisteredOfficeName { get; set; }
      
      /// <summary>
      /// エラーメッセージコード
      /// </summary>
      [DataMember(Order = 4, Name = "error_code")]
      public string ErrorCode { get; set; }

      /// <summary>
      /// APIから返ってきたエラーメッセージをログに表示する書式で返す
      /// </summary>
      /// <returns></returns>
      public string GetLogMessage()
      {
         // Only Status, Message and ErrorCode are written, so DataIdentificationKey and
         // RegisteredOfficeName never reach the log, and null values show up as empty. Example:
         // Status "NG", Message "bad" and ErrorCode "E1" give "Status：NG, Message：bad,
         // ErrorCode：E1 " followed by a line break.
         StringBuilder messageBuilder = new StringBuilder();
         messageBuilder.AppendFormat("Status：{0}, ", this.Status);
         messageBuilder.AppendFormat("Message：{0}, ", this.Message);
         messageBuilder.AppendFormat("ErrorCode：{0} ", this.ErrorCode);
         messageBuilder.AppendLine();

         return messageBuilder.ToString();
      }
   }
}
