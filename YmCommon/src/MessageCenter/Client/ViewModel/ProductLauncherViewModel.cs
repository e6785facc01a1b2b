namespace Obtato.MessageCenter.Client.ViewModel
{
    /// <summary>
    /// Base of the views that launch products; knows the main view model.
    /// </summary>
    internal class ProductLauncherViewModel : ViewModelBase
    {
        public ProductLauncherViewModel(InformationWindowViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
        }

        protected InformationWindowViewModel MainViewModel { get; private set; }
    }
}
