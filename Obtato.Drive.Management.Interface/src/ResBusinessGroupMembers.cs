using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// This carries the group id and name once, followed by the members of that group.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResBusinessGroupMembers : ResponseBase
    {
        [DataMember(Order = 0)]
        public string BusinessGroupId { get; set; }

        [DataMember(Order = 1)]
        public string BusinessGroupName { get; set; }

        [DataMember(Order = 2)]
        public List<ResBusinessGroupMember> MembersList { get; set; }
    }

    [DataContract(Namespace = "")]
    public class ResBusinessGroupMember
    {
        /// <summary>
        /// These members have no Order, so they are written alphabetically. ObtatoId,
        /// IsDriveAdmin, UserFirstName, UserKey and UserLastName go in that sequence.
        /// </summary>
        [DataMember]
        public long UserKey { get; set; }
        [DataMember]
        public string ObtatoId { get; set; }
        [DataMember]
        public string UserLastName { get; set; }
        [DataMember]
        public string UserFirstName { get; set; }
        /// <summary>
        /// This is non-nullable, so a missing element deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsDriveAdmin { get; set; }
    }
}
