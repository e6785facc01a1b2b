using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using System.Windows.Media;


namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// ClassName: LineHelper
    /// <summary xml:lang="ja">
    /// まとめ: Lineオブジェクトについて、便利なメソッド集です。
    /// </summary>
    /// <Header xml:lang="ja">
    /// クラス名: LineHelper
    /// </Header>
    /// <Summary xml:lang="ja">
    /// まとめ: Lineオブジェクトについて、便利なメソッド集です。
    /// </Summary>
    public static class LineHelper
    {
        /// <summary>
        /// ToLineArgsViewModel
        /// <para xml:lang="ja">
        /// 関連: LineArgsViewModel
        /// </para>
        /// <summary xml:lang="ja">
        /// 概要: Lineオブジェクトを罫線の引数を表すViewModelオブジェクトに変換します。
        /// </summary>
        /// <Header xml:lang="ja">
        /// ToLineArgsViewModel
        /// </Header>
        /// <Summary xml:lang="ja">
        /// 概要: Lineオブジェクトを罫線の引数を表すViewModelオブジェクトに変換します。
        /// </Summary>
        /// <Return xml:lang="ja">
        /// 戻り値: 罫線の引数を表すViewModelオブジェクト
        /// </Return>
        public static LineArgsViewModel ToLineArgsViewModel(this Obtato.Elvevio.Domain.Model.Line line)
        {
            // A missing line or a missing colour both become a transparent brush, so LineBrush is
            // never null here. Type and theme fall back to None and false, matching ToLine.
            LineArgsViewModel vm = new()
            {
                LineBrush = ((line == null) || (line.Color == null)) ? Brushes.Transparent : line.Color.ToBrush(),
                LineType = line?.LineType ?? Domain.Model.LineType.None,
                IsUseLineTheme = line?.UseLineTheme ?? false,

            };
            // Round-tripping does not always restore the original: a null colour comes back as the
            // transparent brush's converted colour.
            return vm;
        }
    }
}
