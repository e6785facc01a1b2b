using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// レイアウトの設定
    /// </summary>
    public interface ILayout
    {
        /// <summary>
        /// レイアウトを使用するか
        /// </summary>
        bool IsUseLayout { get; set; }

        /// <summary>
        /// Trueの場合、必須項目に座標設定を含める
        /// </summary>
        bool IsUseCoordinate { get; set; }

        /// <summary>
        /// Trueの場合、必須項目に高さを含める
        /// </summary>
        bool IsUseHeight { get; set; }

        /// <summary>
        /// Trueの場合、必須項目に幅を含める
        /// </summary>
        bool IsUseWidth { get; set; }

        /// <summary>
        /// Trueの場合、最初のページ専用
        /// </summary>
        bool IsUsePageOnly { get; set; }

        /// <summary>
        /// 左端座標
        /// </summary>
        double X { get; set; }

        /// <summary>
        /// TOP座標
        /// </summary>
        double Y { get; set; }

        /// <summary>
        /// Z間隔
        /// </summary>
        int Z { get; set; }


        /// <summary>
        /// 項目の高さ
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// 指定可能な最低の高さ
        /// </summary>
        double MinHeight { get; set; }

        /// <summary>
        /// 項目の幅
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// 項目の最低幅
        /// </summary>
        double MinWidth { get; set; }

        /// <summary>
        /// 最初のページのみ表示
        /// </summary>
        bool IsFirstPageOnly { get; set; }

        /// <summary>
        /// 最後のページのみ表示
        /// </summary>
        bool IsLastPageOnly { get; set; }
    }
}
