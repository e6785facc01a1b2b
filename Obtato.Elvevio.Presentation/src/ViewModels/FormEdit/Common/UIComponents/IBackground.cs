using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{    /// <summary>
     /// 背景の設定
     /// </summary>
    public interface IBackground
    {
        /// <summary>
        /// 背景色を使用するか
        /// </summary>
        bool IsUseBackground { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        Brush Background { get; set; }

        /// <summary>
        /// テーマカラーを使用するか
        /// </summary>
        bool IsUseBackgroundTheme { get; set; }
    }
}
