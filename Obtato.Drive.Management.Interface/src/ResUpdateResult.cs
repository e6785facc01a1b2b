/*
 * Update response that reports an update count after the inherited ResultInfo.
 */
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// 更新結果の戻り値
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResUpdateResult : ResponseBase
    {
        [DataMember(Order = 0)]
        public long UpdateCount { get; set; }
    }
}
