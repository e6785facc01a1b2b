using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 項目の輪郭線
    /// </summary>
    public interface ILineStyle
    {
        /// <summary>
        /// TileItemの外周にボーダーを乗せる（出力に影響）
        /// </summary>
        bool IsUseLine { get; set; }

        /// <summary>
        /// 外周のライン設定
        /// </summary>
        LineArgsViewModel LineArgs { get; set; }
    }
}
