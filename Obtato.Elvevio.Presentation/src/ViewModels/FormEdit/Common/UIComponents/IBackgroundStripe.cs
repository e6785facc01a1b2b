using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{    /// <summary>
     /// ストライプ背景の設定
     /// </summary>
    public interface IBackgroundStripe : IBackground
    {
        /// <summary>
        /// ストライプ背景
        /// </summary>
        StripeArgsViewModel BackgroundStripe { get; set; }
    }
}
