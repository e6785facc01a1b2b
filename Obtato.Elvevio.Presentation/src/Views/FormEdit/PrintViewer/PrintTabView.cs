/*
 * Gives the enclosing TabControlEx's selected tab item keyboard focus when this tab view loads.
 * When it unloads, it hands itself to a shared helper that releases its child items.
 */
namespace Obtato.Elvevio.Presentation.Views.FormEdit.PrintViewer
{
	using System.Windows;
	using System.Windows.Controls;
	using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
	using Obtato.Elvevio.Presentation.Helpers;

	/// <summary>
	/// PrintTabView.xaml の相互作用ロジック
	/// </summary>
	public partial class PrintTabView : UserControl
    {
		// Unloaded handler named in the XAML.
		private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
		{
			Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
		}

        public PrintTabView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the tab header item, not to a control inside this view.
            DependencyObjectHelper.GetParentObject<Obtato.Elvevio.Presentation.UIComponents.TabControlEx>(this)
                .GetSelectedTabItem().Focus();
        }
    }
}
