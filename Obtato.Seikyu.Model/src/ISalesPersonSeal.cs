using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// SalesPersonSealを表すインタフェース。
    /// </summary>
    public interface ISalesPersonSeal : INotifyPropertyChanged
    {
        /// <summary>
        /// 画像のID。
        /// </summary>
        Guid? ImageID { get; set; }

        /// <summary>
        /// 印影文字列。
        /// </summary>
        string SealString { get; set; }

        /// <summary>
        /// 印影が画像なら真。
        /// </summary>
        bool IsImage { get; set; }
    }
}
