/*
 * Request naming a service id and a bns id, written as service_id and then bns_id.
 */
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract]
    public class GetBnsGroupUsersByBnsIdRequest
    {
        [DataMember(Order = 0, Name = "service_id")]
        public string ServiceId { get; set; }
        [DataMember(Order = 1, Name = "bns_id")]
        public string BnsId { get; set; }
    }
}
