/*
 * Request naming a service id and a list of mail addresses, written as service_id and then
 * mail_address_list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract]
    public class GetBnsGroupListByMailAddressRequest
    {
        [DataMember(Order = 0, Name = "service_id")]
        public string ServiceId { get; set; }
        [DataMember(Order = 1, Name = "mail_address_list")]
        public List<string> MailAddressList { get; set; }
    }
}
