using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using System.Collections.ObjectModel;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 印影の制御
    /// </summary>
    public interface ISeal
    {
        /// <summary>
        /// 印影の数
        /// </summary>
        int SealCount { get; set; }

        /// <summary>
        /// 印影の並び向き
        /// </summary>
        StringOrientation StringOrientation { get; set; }

        /// <summary>
        /// 印影
        /// </summary>
        ObservableCollection<SalesPersonSealViewModel> Seals { get; }
    }
}
