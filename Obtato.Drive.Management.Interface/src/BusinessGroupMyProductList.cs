/*
 * Carries a user's product list. ReqMyProductList names a user, an ObtatoId and a service contract
 * and holds MyProductInfo entries, each with an IsRemoved flag; ResMyProductList returns such
 * entries after the inherited ResultInfo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract (Namespace = "")]
    public class MyProductInfo
    {
        [DataMember(Order = 0)]
        public string UserId { get; set; }
  
        [DataMember(Order = 1)]
        public string ObtatoId { get; set; }
       
        [DataMember(Order = 2)]
        public string SvcContractId { get; set; }
      
        [DataMember(Order = 3)]
        public bool IsRemoved { get; set; }
    }
    [DataContract (Namespace = "")]
    public class ReqMyProductList
    {
        [DataMember(Order = 0)]
        public string UserId { get; set; }
       
        [DataMember(Order = 1)]
        public string ObtatoId { get; set; }
        
        [DataMember(Order = 2)]
        public string SvcContractId { get; set; }
        
        [DataMember(Order = 3)]
        public List<MyProductInfo> MyProductList { get; set; }
    }
    /// <summary>
    /// Adds no members of its own; its payload is the inherited Collection, which starts as an
    /// empty list when the object is built in code.
    /// </summary>
    [DataContract]
    public class ResMyProductList : ResponseCollection<MyProductInfo>
    {
    }
}
