/*
 * Data contracts for a lookup result holding an error message with nested user_info and bns_info,
 * plus a role code and name pair.
 */
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class UserBnsGroupInfo
    {
        [DataMember(Name = "error_message", Order = 0)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "user_info", Order = 1)]
        public UserInfo UserInfo { get; set; }

        [DataMember(Name = "bns_info", Order = 2)]
        public BnsInfo BnsInfo { get; set; }
    }

    [DataContract(Namespace = "")]
    public class UserRolesMasterItem
    {
        /// <summary>
        /// With no Name or Order set, these members serialize under their property names in
        /// alphabetical order.
        /// </summary>
        [DataMember]
        public string RoleCode { get; set; }

        [DataMember]
        public string RoleName { get; set; }
    }
}
