using System.ComponentModel;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
	/// <summary>
	/// ConponentToolのドロップイベントの引数です。
	/// </summary>
	public class LayoutCanvasToolDroppedEventArgs : CancelEventArgs
	{
        /// <summary>
        /// インスタンスの生成を行います。
        /// </summary>
        /// <param name="vm">ドロップするコンポーネント</param>
		public LayoutCanvasToolDroppedEventArgs(LayoutControlViewModel vm) { ViewModel = vm; }

        /// <summary>
        /// ドロップするコンポーネントを取得します。
        /// </summary>
		public LayoutControlViewModel ViewModel { get; private set; }
	}
}
