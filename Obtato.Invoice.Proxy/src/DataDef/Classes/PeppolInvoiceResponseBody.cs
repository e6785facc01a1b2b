/*
 * A data contract for the body of a Peppol reply, with serialized member names such as status,
 * error_code and document_types, plus a one-line summary for logging. GetLogMessage writes every
 * field. It uses the two join helpers to turn the ErrorDetails and DocumentTypes arrays into
 * comma-separated text. Both helpers return an empty string for a null or zero-length array.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// Peppol接続戻り値Bodyクラス
    /// </summary>
    [DataContract]
    class PeppolInvoiceResponseBody
    {
        /// <summary>
        /// ステータス
        /// </summary>
        [DataMember(Order = 0, Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        [DataMember(Order = 1, Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// エラー詳細
        /// </summary>
        [DataMember(Order = 2, Name = "error_details")]
        public string[] ErrorDetails { get; set; }

        /// <summary>
        /// エラーコード
        /// </summary>
        [DataMember(Order = 3, Name = "error_code")]
        public string ErrorCode { get; set; }

        /// <summary>
        /// PEPPOL登録済み
        /// </summary>
        [DataMember(Order = 4, Name = "is_exist")]
        public bool IsExist { get; set; }

        /// <summary>
        /// ドキュメントタイプ一覧（0：請求書、1：納品書、2：領収書、3 : Peppol請求書）
        /// </summary>
        [DataMember(Order = 5, Name = "document_types")]
        public int[] DocumentTypes { get; set; }

        /// <summary>
        /// ログ出力用メッセージを取得する
        /// </summary>
        /// <returns>ログ出力用メッセージ</returns>
        public string GetLogMessage()
        {
            StringBuilder sb = new StringBuilder();
            // Example: Status "ng", null Message and ErrorCode, ErrorDetails {"a","b"}, IsExist
            // false and DocumentTypes {0,1} give "Status：ng, Message：, ErrorCode：
            // ErrorDetails：a,bIsExist：FalseDocumentTypes：0,1".
            sb.AppendFormat("Status：{0}, ", Status)
                .AppendFormat("Message：{0}, ", Message)
                .AppendFormat("ErrorCode：{0} ", ErrorCode)
                .AppendFormat("ErrorDetails：{0}", GetJoinedErrorDetails())
                .AppendFormat("IsExist：{0}", IsExist)
                .AppendFormat("DocumentTypes：{0}", GetJoinedDocumentTypes());
            // AppendLine adds Environment.NewLine, so the returned text always ends with a line
            // break.
            sb.AppendLine();
            return sb.ToString();

        }

        /// <summary>
        /// エラー詳細を「,」区切りで結合する
        /// </summary>
        /// <returns>「,」区切りで文字列を結合</returns>
        internal string GetJoinedErrorDetails()
        {
            // Null and zero-length arrays are treated alike, and both give an empty string.
            if (ErrorDetails != null && ErrorDetails.Length > 0)
            {
                return string.Join(",", ErrorDetails);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// ドキュメントタイプを「,」区切りで結合する
        /// </summary>
        /// <returns>「,」区切りで文字列を結合</returns>
        internal string GetJoinedDocumentTypes()
        {
            if (DocumentTypes != null && DocumentTypes.Length > 0)
            {
                // Each code is converted with ToString, so {0, 3} becomes "0,3".
                return string.Join(",", Array.ConvertAll(DocumentTypes, (int i) => i.ToString()));
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
