/*
 * Request that carries an ObtatoId and a list of permission changes, each giving a user key, a
 * file id and the permission code before and after the change.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract (Namespace = "")]
    public class ReqPermissionAndSharingInfo
    {
        [DataMember(Order = 0)]
        public string ObtatoId { get; set; }

        [DataMember(Order = 1)]
        public List<EditPermissionAndSharingInfo> PermShareList { get; set; }
    }

    [DataContract (Namespace = "")]
    public class EditPermissionAndSharingInfo
    {
        /// <summary>
        /// These members have no Order, so they are written alphabetically: AfterPermissionCode,
        /// BeforePermissionCode, FileId, UserKey.
        /// </summary>
        [DataMember]
        public long UserKey { get; set; }

        [DataMember]
        public long FileId { get; set; }

        [DataMember]
        public string BeforePermissionCode { get; set; }

        [DataMember]
        public string AfterPermissionCode { get; set; }
    }
}
