using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// データのバージョン
    /// </summary>
    [Serializable]
    public class SeikyuVersion
    {
        /// <summary> ID </summary>
        public Guid ID { get; set; }
        /// <summary> データバージョン </summary>
        public string DataVersion { get; set; }
    }
}
