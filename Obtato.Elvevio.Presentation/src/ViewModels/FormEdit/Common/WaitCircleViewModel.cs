/*
 * Stands in while content is loading. Its four commands all share one SimpleCommand, whose first
 * delegate always returns false and whose second does nothing. TaxVisible is always false.
 */
using System.Windows.Input;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    public class WaitCircleViewModel : MainContentViewModel
    {
        public ICommand ShowPrintViewewCommand { get; private set; }
        public ICommand SaveFormDataCommand { get; private set; }
        public ICommand MoveNextPageCommand { get; private set; }
        public ICommand MovePreviousPageCommand { get; private set; }
        public static bool TaxVisible
        {
            get { return false;}
        }

        public WaitCircleViewModel()
        {
            InitializeCommandFunction();
        }

        private void InitializeCommandFunction()
        {
            ShowPrintViewewCommand = SaveFormDataCommand = MoveNextPageCommand = MovePreviousPageCommand = new SimpleCommand<object, object>(x => false, x => { });
        }
    }
}
