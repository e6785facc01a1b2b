/*
 * Member list response that gives each member's User fields plus business group, role and user
 * key, along with the logged-in user's key and the role master items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class ResMemberListInfo : ResponseBase
    {
        [DataMember(Order = 0)]
        public List<ResMemberInfo> MemberList { get; set; }

        [DataMember(Order = 1)]
        public long LoginUserKey { get; set; }

        [DataMember(Order = 2)]
        public List<UserRolesMasterItem> RoleList { get; set; }
    }

    [DataContract(Namespace = "")]
    public class ResMemberInfo : User
    {
        /// <summary>
        /// Inherited User members come first; these members have no Order and follow alphabetically
        /// as BnsId, RoleCode, RoleName, UserKey.
        /// </summary>
        [DataMember]
        public string BnsId { get; set; }
        [DataMember]
        public string RoleCode { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public long UserKey { get; set; }
    }
}
