using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// テーブルコントロールの罫線を表すインターフェイス。
    /// </summary>
    public interface ITableRuledLine : INotifyPropertyChanged
    {
        /// <summary>
        /// ヘッダー上辺に引く線。
        /// </summary>
        Line HeaderTopLine { get; set; }

        /// <summary>
        /// ヘッダー下辺に引く線。
        /// </summary>
        Line HeaderBottomLine { get; set; }

        /// <summary>
        /// 明細の水平線に引く線
        /// </summary>
        Line ItemHorizontalLine { get; set; }

        /// <summary>
        /// フッター上辺に引く線。
        /// </summary>
        Line FooterTopLine { get; set; }

        /// <summary>
        /// フッター下辺に引く線。
        /// </summary>
        Line FooterBottomLine { get; set; }

        /// <summary>
        /// 左辺に引く線。
        /// </summary>
        Line LeftLine { get; set; }

        /// <summary>
        /// 明細の縦線に引く線。
        /// </summary>
        Line VerticalLine { get; set; }

        /// <summary>
        /// 右辺に引く線。
        /// </summary>
        Line RightLine { get; set; }
    }
}
