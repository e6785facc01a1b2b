/*
 * Response that follows the inherited ResultInfo with the caller's user key and user id, the
 * business group's id and name, and the group's members as User records.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class ResBnsGroupMemberListInfo : ResponseBase
    {
        [DataMember(Order = 0)]
        public long UserKey { get; set; }

        [DataMember(Order = 1)]
        public string UserId { get; set; }

        [DataMember(Order = 2)]
        public string BnsId { get; set; }

        [DataMember(Order = 3)]
        public string BnsName { get; set; }

        [DataMember(Order = 4)]
        public List<User> BnsGroupMemberList { get; set; }
    }
}
