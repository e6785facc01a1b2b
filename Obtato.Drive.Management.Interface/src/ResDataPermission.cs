/*
 * Permission response that follows ResultInfo with per-user, per-file permission codes and their
 * update times, plus a code/name master list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "")]
    public class ResDataPermissions : ResponseBase
    {
        [DataMember(Order = 0)]
        public List<ResDataPermissionsInfo> PermissionsList { get; set; }

        [DataMember(Order = 1)]
        public List<MasterInfo> MasterList { get; set; }
    }

    [DataContract(Namespace = "")]
    public class ResDataPermissionsInfo
    {
        /// <summary>
        /// These members have no Order, so they are written alphabetically: BusinessGroupId,
        /// FileId, ObtatoId, PermissionCode, UpdatedDateTime, UserKey.
        /// </summary>
        [DataMember]
        public long UserKey { get; set; }

        [DataMember]
        public string ObtatoId { get; set; }

        [DataMember]
        public string BusinessGroupId { get; set; }

        [DataMember]
        public long FileId { get; set; }

        [DataMember]
        public string PermissionCode { get; set; }

        [DataMember]
        public DateTime UpdatedDateTime { get; set; }
    }
}
