/*
 * Top-level envelope of the user info payload: a code, a message and its detail, a status code, a
 * business error type and id, an error message and URL, followed by the user_info element. All
 * status and error values are strings, so numeric codes are not parsed here.
 */
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class UserInfoRoot
    {
        [DataMember(Order = 0, Name = "code")]
        public string Code { get; set; }
        [DataMember(Order = 1, Name = "message")]
        public string Message { get; set; }
        [DataMember(Order = 2, Name = "message_detail")]
        public string MessageDetail { get; set; }
        [DataMember(Order = 3, Name = "status_code")]
        public string StatusCode { get; set; }
        [DataMember(Order = 4, Name = "bns_err_type")]
        public string BnsErrType { get; set; }
        [DataMember(Order = 5, Name = "bns_err_id")]
        public string BnsErrId { get; set; }
        [DataMember(Order = 6, Name = "err_msg")]
        public string ErrMsg { get; set; }
        [DataMember(Order = 7, Name = "err_url")]
        public string ErrUrl { get; set; }
        /// <summary>
        /// Null when no user_info element is present; in that case none of its lists get defaults
        /// either.
        /// </summary>
        [DataMember(Order = 8, Name = "user_info")]
        public UserInfo UserInfo { get; set; }
    }
}
