using System;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
    /// <summary>
    /// LayoutControlViewModelがメッセージ送信する場合のEventArgsです。
    /// </summary>
	public class LayoutControlViewModelEventArgs : EventArgs
	{
        /// <summary>
        /// インスタンスの生成を行います。
        /// </summary>
        /// <param name="vm">ドロップするコンポーネント</param>
		public LayoutControlViewModelEventArgs(LayoutControlViewModel vm) { ViewModel = vm; }

        /// <summary>
        /// ドロップするコンポーネントを取得します。
        /// </summary>
		public LayoutControlViewModel ViewModel { get; private set; }
	}
}
