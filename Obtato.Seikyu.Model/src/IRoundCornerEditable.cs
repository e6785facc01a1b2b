using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 角丸を編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface IRoundCornerEditable : INotifyPropertyChanged
    {
        /// <summary>
        /// 左上の円弧部分の線。
        /// </summary>
        Line LeftTopArcLine { get; set; }

        /// <summary>
        /// 右上の円弧部分の線。
        /// </summary>
        Line RightTopArcLine { get; set; }
        
        /// <summary>
        /// 左下の円弧部分の線。
        /// </summary>
        Line LeftBottomArcLine { get; set; }
        
        /// <summary>
        /// 右下の円弧部分の線。
        /// </summary>
        Line RightBottomArcLine { get; set; }
    }
}
