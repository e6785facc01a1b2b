using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 罫線を編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface IRuledLineEditable : INotifyPropertyChanged
    {
        /// <summary>
        /// 上辺に引く線。
        /// </summary>
        Line TopLine { get; set; }

        /// <summary>
        /// 下辺に引く線。
        /// </summary>
        Line BottomLine { get; set; }

        /// <summary>
        /// 左辺に引く線。
        /// </summary>
        Line LeftLine { get; set; }

        /// <summary>
        /// 右辺に引く線。
        /// </summary>
        Line RightLine { get; set; }
    }
}
