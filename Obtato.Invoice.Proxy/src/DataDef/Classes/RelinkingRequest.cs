/*
 * The request payload for relinking. It adds an office_name member, ordered first, to whatever
 * LinkingRequestBase contributes. The constructor sets the name, and the property stays settable
 * afterwards.
 */
using System.Runtime.Serialization;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// Relinkingリクエスト
    /// </summary>
    [DataContract]
    class RelinkingRequest : LinkingRequestBase
    {
        /// <summary>
        /// オフィス名
        /// </summary>
        [DataMember(Order = 0, Name = "office_name")]
        public string OfficeName { get; set; }

        /// <summary>
        /// Relinkingリクエスト初期化　
        /// </summary>
        /// <param name="officeName">オフィス名</param>
        public RelinkingRequest(string officeName)
        {
            this.OfficeName = officeName;
        }

    }

}
