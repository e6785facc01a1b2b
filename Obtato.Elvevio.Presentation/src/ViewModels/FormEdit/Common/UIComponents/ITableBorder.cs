using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 罫線の設定
    /// </summary>
    public interface ITableBorder : ILineStyle
    {
        /// <summary>
        /// テーブルの罫線設定
        /// </summary>
        TableBorderArgsViewModel TableBorder { get; set; }
    }
}
