/*
 * Bundles the UI element and data of a toolbox item being dragged, and on construction derives
 * from the item's LayoutControlType the view model used as the dropped element.
 */
using System.Windows;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
	/// <summary>
	/// ToolBox項目のドラッグ操作に使用する情報を持ったクラスです。
	/// </summary>
	internal class ToolBoxItemDragArgs
	{
		/// <summary>
		/// ドラッグ操作において、画面上のマウスのドラッグポイントに配置するUI要素
		/// </summary>
		internal UIElement DraggingElement { get; private set; }

		/// <summary>
		/// ドラッグ操作に伴うデータ
		/// </summary>
		internal DragSourceControlViewModel DraggingData { get; private set; }

		/// <summary>
		/// ドロップ要素に要求するViewModel
		/// </summary>
		internal LayoutControlViewModel ViewModelToDrop { get; private set; }

		/// <summary>
		/// ドラッグ操作で使用する情報を持ったインスタンスを初期化します。
		/// </summary>
		/// <param name="draggingElement">ドラッグ操作において、画面上のマウスのドラッグポイントに配置するUI要素</param>
		/// <param name="draggingData">ドラッグ操作に伴うデータ</param>
		internal ToolBoxItemDragArgs(UIElement draggingElement, DragSourceControlViewModel draggingData)
		{
			this.DraggingElement = draggingElement;
			this.DraggingData = draggingData;
			// With null drag data ViewModelToDrop stays null instead of the constructor throwing.
			if (this.DraggingData != null)
			{
				// The view model is computed once here from the control type, not at drop time.
				this.ViewModelToDrop = LayoutControlTypeHelper.ToViewModel(this.DraggingData.LayoutControlType);
			}
		}
	}
}
