using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 帳表の項目
    /// </summary>
    public interface IForm
    {
        /// <summary>
        /// 用紙の規格
        /// </summary>
        PageSize PageSize { get; set; }

        /// <summary>
        /// 項目の高さ
        /// </summary>
        double PageHeight { get; set; }

        /// <summary>
        /// 項目の幅
        /// </summary>
        double PageWidth { get; set; }

    }
}
