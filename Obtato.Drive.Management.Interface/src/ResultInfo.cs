/*
 * Outcome of a call: a success flag, a numeric result code and a message, written in that order.
 */
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract]
    public class ResultInfo
    {
        [DataMember(Order = 0)]
        public bool Success { get; set; }

        [DataMember(Order = 1)]
        public int ResultCode { get; set; }
        
        [DataMember(Order = 2)]
        public string ResultMessage { get; set; }
    }
}
