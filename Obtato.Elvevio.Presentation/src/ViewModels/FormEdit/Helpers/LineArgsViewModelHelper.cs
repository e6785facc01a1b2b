using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// ClassName: LineArgsViewModelHelper
    /// <summary xml:lang="ja">
    /// まとめ: 罫線の引数を表すViewModelオブジェクトについての便利なメソッド集です。
    /// </summary>
    /// <Header xml:lang="ja">
    /// クラス名: LineArgsViewModelHelper
    /// </Header>
    /// <Summary xml:lang="ja">
    /// まとめ: 罫線の引数を表すViewModelオブジェクトについての便利なメソッド集です。
    /// </Summary>
    public static class LineArgsViewModelHelper
    {
        /// <summary>
        /// ToLine
        /// <para xml:lang="ja">
        /// 関連: LineArgsViewModel
        /// </para>
        /// <summary xml:lang="ja">
        /// 概要: 罫線の引数を表すViewModelオブジェクトを罫線（元のオブジェクト型）に変換します。
        /// </summary>
        /// <Header xml:lang="ja">
        /// ToLine
        /// </Header>
        /// <Summary xml:lang="ja">
        /// 概要: 罫線の引数を表すViewModelオブジェクトを罫線（元のオブジェクト型）に変換します。
        /// </Summary>
        /// <Return xml:lang="ja">
        /// 戻り値: 罫線（元のオブジェクト型）
        /// </Return>
        public static Obtato.Elvevio.Domain.Model.Line ToLine(this LineArgsViewModel vm)
        {
            // A null view model yields a line with no colour, LineType None and the theme flag
            // off, so callers may pass null. The null check on vm does not cover a null LineBrush,
            // which is still handed to ToColorInfo.
            return new()
            {
                Color = vm?.LineBrush.ToColorInfo(),
                LineType = vm?.LineType ?? Domain.Model.LineType.None,
                UseLineTheme = vm?.IsUseLineTheme ?? false,
            };
        }
    }
}
