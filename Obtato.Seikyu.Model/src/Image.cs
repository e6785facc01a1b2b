using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 画像 (row of the Image table)
    /// </summary>
    [Serializable]
    public class Image
    {
        /// <summary> ID </summary>
        public Guid ID { get; set; }
        /// <summary> 名称 </summary>
        public string Name { get; set; }
        /// <summary> 用途 </summary>
        public ImageUseType UseType { get; set; }
        /// <summary> 表示するか </summary>
        public bool Visible { get; set; }
        /// <summary> 画像データ </summary>
        public byte[] ImageData { get; set; }
    }
}
