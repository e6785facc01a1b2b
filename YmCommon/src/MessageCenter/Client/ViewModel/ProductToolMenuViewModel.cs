using Obtato.MessageCenter.Client.Properties;

namespace Obtato.MessageCenter.Client.ViewModel
{
    /// <summary>
    /// Tool menu of the product views.
    /// </summary>
    internal class ProductToolMenuViewModel : ViewModelBase
    {
        public ProductToolMenuViewModel(InformationWindowViewModel mainViewModel)
        {
            // Opens the paid support service page.
            this.ExecSupportServiceCommand = new DelegateCommand(
                () => ShowWebUtility.ShowWeb(mainViewModel.UrlManager.RedirectSupportServiceURL, 61405, 2001, Resources.L61405_2001));
        }

        public DelegateCommand ExecSupportServiceCommand { get; private set; }
    }
}
