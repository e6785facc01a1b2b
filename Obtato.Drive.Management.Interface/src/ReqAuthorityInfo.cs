using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// The request identifies the caller by UserKey, ObtatoId and BnsGrpId, and carries the
    /// members the call applies to.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ReqAuthorityInfo
    {
        [DataMember(Order = 0)]
        public long UserKey { get; set; }

        [DataMember(Order = 1)]
        public string ObtatoId { get; set; }

        [DataMember(Order = 2)]
        public string BnsGrpId { get; set; }

        /// <summary>
        /// Each MemberInfo also serializes the base User members, so an item's payload includes the
        /// user fields first.
        /// </summary>
        [DataMember(Order = 3)]
        public List<MemberInfo> MemberList { get; set; }
    }
}
