/*
 * Base response types: every response carries a ResultInfo, and ResponseCollection adds a typed
 * list. Base members are written first, so ResultInfo comes before Collection even though both use
 * Order 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract]
    public class ResponseBase
    {
        /// <summary>
        /// DataContractSerializer does not run constructors when it deserializes, so this default
        /// applies only to objects created in code.
        /// </summary>
        public ResponseBase()
        {
            ResultInfo = new ResultInfo();
        }
        [DataMember(Order = 0)]
        public ResultInfo ResultInfo { get; set; }
    }

    [DataContract]
    public class ResponseCollection<T> : ResponseBase
    {
        public ResponseCollection()
        {
            Collection = new List<T>();
        }
        [DataMember(Order = 0)]
        public List<T> Collection { get; set; }
    }
}
