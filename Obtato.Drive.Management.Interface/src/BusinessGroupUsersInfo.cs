/*
 * Maps a snake_case payload of business group users: an error message, a list of users and the
 * group's bns_info. Each Order and Name must match the incoming elements, because
 * DataContractSerializer reads XML members in the declared order and leaves out-of-order ones at
 * their defaults.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class BusinessGroupUsersInfo
    {
        [DataMember(Order = 0, Name = "error_message")]
        public string ErrorMessage { get; set; }
        [DataMember(Order = 1, Name = "users")]
        public List<User> UserList { get; set; }
        [DataMember(Order = 2, Name = "bns_info")]
        public BnsInfo BnsInfo { get; set; }
    }
    [DataContract(Namespace = "", Name = "user")]
    public class User
    {
        [DataMember(Order = 0, Name = "user_id")]
        public string UserId { get; set; }
        [DataMember(Order = 1, Name = "obtato_id")]
        public string ObtatoId { get; set; }
        [DataMember(Order = 2, Name = "user_last_name")]
        public string UserLastName { get; set; }
        [DataMember(Order = 3, Name = "user_first_name")]
        public string UserFirstName { get; set; }
        [DataMember(Order = 4, Name = "user_last_name_kana")]
        public string UserLastNameKana { get; set; }
        [DataMember(Order = 5, Name = "user_first_name_kana")]
        public string UserFirstNameKana { get; set; }
        /// <summary>
        /// A non-nullable int, so a missing authority element leaves it at 0, unlike the nullable
        /// Authority in UserInfo.
        /// </summary>
        [DataMember(Order = 6, Name = "authority")]
        public int Authority { get; set; }
        [DataMember(Order = 7, Name = "bns_join_date")]
        public string BnsJoinDate { get; set; }
    }
}
