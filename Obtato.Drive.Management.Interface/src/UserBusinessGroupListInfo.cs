/*
 * Maps a payload that lists a user's business groups: an error message and a list whose items each
 * link a user id and ObtatoId to a business group id, with the invalid and delete flags kept as
 * strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class UserBusinessGroupListInfo
    {
        [DataMember(Order = 0, Name = "error_message")]
        public string ErrorMessage { get; set; }
        [DataMember(Order = 1, Name = "user_business_group_list")]
        public UserBusinessGroupList UserBusinessGroupList { get; set; }
    }

    /// <summary>
    /// As a CollectionDataContract, the list is written as a user_business_group_list element that
    /// holds one user_business_group element per item.
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "user_business_group_list", ItemName = "user_business_group")]
    public class UserBusinessGroupList : List<UserBusinessGroup>
    {
    }

    [DataContract(Namespace = "", Name = "user_business_group")]
    public class UserBusinessGroup
    {
        [DataMember(Order = 0, Name = "user_id")]
        public string UserId { get; set; }
        [DataMember(Order = 1, Name = "obtato_id")]
        public string ObtatoId { get; set; }
        [DataMember(Order = 2, Name = "invalid_flag")]
        public string InvalidFlag { get; set; }
        [DataMember(Order = 3, Name = "business_group_id")]
        public string BusinessGroupId { get; set; }
        [DataMember(Order = 4, Name = "delete_flag")]
        public string DeleteFlag { get; set; }
    }
}
