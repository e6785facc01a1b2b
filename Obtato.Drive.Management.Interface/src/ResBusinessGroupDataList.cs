/*
 * List response that pairs the group's data entries with support results, each telling whether a
 * service contract id is supported. The supportInfoResult member sets its wire name through an
 * explicit Name, so renaming the property would not change the element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// 一覧表示情報
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResBusinessGroupDataList : ResponseBase
    {
        /// <summary>
        /// Written after ResultInfo, because base members always come before derived ones;
        /// supportInfoResult follows with Order 1.
        /// </summary>
        [DataMember(Order = 0)]
        public List<YDFileInfo> BnsGroupDataList { get; set; }

        /// <summary>
        /// サービス情報
        /// </summary>
        [DataMember(Name = "supportInfoResult", Order = 1)]
        public List<SupportInfoResult> supportInfoResult { get; set; }
    }

    /// <summary>
    /// 製品情報を格納しているクラス
    /// </summary>
    [DataContract(Namespace = "")]
    public class SupportInfoResult
    {
        /// <summary>
        /// サービス契約ID
        /// </summary>
        [DataMember(Order = 0)]
        public string SvcContractId { get; set; }

        /// <summary>
        /// サポート対象かどうか
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsSupported { get; set; }
    }
}
