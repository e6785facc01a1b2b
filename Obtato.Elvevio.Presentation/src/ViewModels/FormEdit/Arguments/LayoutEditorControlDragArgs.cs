using System.Windows;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
	/// <summary>
	/// LayoutEditorのドラッグ操作プロパティに渡す情報を持つようクラスです。
	/// </summary>
	internal class LayoutEditorControlDragArgs
	{
		/// <summary>
		/// ドラッグ操作する要素のエレメント
		/// </summary>
		internal UIElement DragedElement { get; private set; }

		/// <summary>
		/// ドラッグ操作対象の要素に紐づくViewModel
		/// </summary>
		internal ChildViewModelBase DragedData { get; private set; }

		/// <summary>
		/// ドラッグ操作する要素のDataTemplate
		/// </summary>
		internal DataTemplate AdornerTemplate { get; private set; }

		/// <summary>
		/// 最初の要素のポジション
		/// </summary>
		internal Point InitialMousePosition { get; private set; }
		
		/// <summary>
		/// 最初の要素からのずれ幅
		/// </summary>
		internal Vector InitialMouseOffset { get; set; }

		/// <summary>
		/// LayoutEditorのドラッグ操作プロパティに渡す情報を持つインスタンスを生成します。
		/// </summary>
		/// <param name="dragedElement">ドラッグ操作する要素のエレメント</param>
		/// <param name="dragedData">ドラッグ操作対象の要素に紐づくViewModel</param>
		/// <param name="adornerTemplate">ドラッグ操作する要素のDataTemplate</param>
		/// <param name="initialMousePosition">最初の要素のポジション</param>
		/// <param name="initialMouseOffset">最初の要素からのずれ幅</param>
		internal LayoutEditorControlDragArgs(UIElement dragedElement, ChildViewModelBase dragedData, DataTemplate adornerTemplate, Point initialMousePosition, Vector initialMouseOffset)
		{
			// Point and Vector are structs, so the caller's later changes do not reach these
			// copies.
			this.DragedElement = dragedElement;
			this.DragedData = dragedData;
			this.AdornerTemplate = adornerTemplate;
			this.InitialMousePosition = initialMousePosition;
			// InitialMouseOffset is the only member that can be reassigned after construction.
			this.InitialMouseOffset = initialMouseOffset;
		}
	}
}
