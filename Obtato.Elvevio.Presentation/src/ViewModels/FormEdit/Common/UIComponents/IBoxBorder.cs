using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{    /// <summary>
     /// 罫線の設定
     /// </summary>
    public interface IBoxBorder : ILineStyle
    {
        /// <summary>
        /// 罫線設定
        /// </summary>
        BoxBorderArgsViewModel BoxBorder { get; set; }
    }
}
