/*
 * Holds one entry in a tree of draggable form-part sources: a part type, an icon, a tooltip, a
 * directory flag, an expanded flag and child entries of the same type. Assigning LayoutControlType
 * drives the entry, because its setter derives DisplayName, IconUri and ToolTip from the type
 * through LayoutControlTypeHelper. To override any of those three, set it after the type. Every
 * setter compares against the stored value and raises PropertyChanged only on a real change, using
 * event arguments cached once per class.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// オブジェクトのドラッグソースのビューモデル
	/// </summary>
	public class DragSourceControlViewModel
		: FormEditChildViewModel
	{
		/// <summary>
		/// 帳票パーツの種類
		/// </summary>
		private LayoutControlType _layoutControlType =
			(LayoutControlType)999;

		/// <summary>
		/// アイコンのURI
		/// </summary>
		private Uri _iconUri;

		/// <summary>
		/// 上位かどうか
		/// </summary>
		private bool _isDirectory;

		/// <summary>
		/// 展開された状態かどうか
		/// </summary>
		private bool _isExpanded;

		/// <summary>
		/// ツールチップ
		/// </summary>
		private string _toolTip;

		/// <summary>
		/// 子モデル
		/// </summary>
		private ObservableCollection<DragSourceControlViewModel>
			_children =
			new ObservableCollection<DragSourceControlViewModel>();

		#region Constructors

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public DragSourceControlViewModel()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// 帳票パーツの種類を取得または設定します。
		/// </summary>
		public LayoutControlType LayoutControlType
		{
			get
			{
				return _layoutControlType;
			}

			set
			{
				// Any assignment that differs from the stored value, including the first one after
				// the initial cast, runs the derivation below.
				if (_layoutControlType != value)
				{
					_layoutControlType = value;

					// The three derived values are refreshed only here, when the type really
					// changes. Each raises its own notification before the type's notification at
					// the end, so a listener of LayoutControlType already sees matching name, icon
					// and tooltip.
					DisplayName =
						LayoutControlTypeHelper
						.ToDisplayString(value);

					IconUri =
						LayoutControlTypeHelper.ToIconUri(value);

					ToolTip =
						LayoutControlTypeHelper.ToTooltipText(value);

					NotifyPropertyChanged(
						_layoutControlTypeChangeArgs);
				}
			}
		}

		/// <summary>
		/// アイコンのURIを取得または設定します。
		/// </summary>
		public Uri IconUri
		{
			get
			{
				return _iconUri;
			}

			set
			{
				if (_iconUri != value)
				{
					_iconUri = value;
					NotifyPropertyChanged(_iconUriChangeArgs);
				}
			}
		}

		/// <summary>
		/// ディレクトリかどうかを取得または設定します。
		/// </summary>
		public bool IsDirectory
		{
			get
			{
				return _isDirectory;
			}

			set
			{
				if (_isDirectory != value)
				{
					_isDirectory = value;
					NotifyPropertyChanged(_isDirectoryChangeArgs);
				}
			}
		}

		/// <summary>
		/// 展開状態かどうかを取得または設定します。
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}

			set
			{
				if (_isExpanded != value)
				{
					_isExpanded = value;
					NotifyPropertyChanged(_isExpandedChangeArgs);
				}
			}
		}

		/// <summary>
		/// 子モデルを取得または設定します。
		/// </summary>
		public ObservableCollection<DragSourceControlViewModel> Children
		{
			get
			{
				return _children;
			}

			set
			{
				// Replacing the whole collection raises the Children notification. Adding or
				// removing items instead goes through the collection's own change events.
				if (_children != value)
				{
					_children = value;
					NotifyPropertyChanged(_childrenChangeArgs);
				}
			}
		}

		/// <summary>
		/// ツールチップ
		/// </summary>
		public string ToolTip
		{
			get
			{
				return _toolTip;
			}

			set
			{
				if (_toolTip != value)
				{
					_toolTip = value;
					NotifyPropertyChanged(_toolTipChangeArgs);
				}
			}
		}

		/// <summary>
		/// ツールチップが設定されたか
		/// </summary>
		public bool IsSetedToolTip
		{
			get
			{
				// Recomputed on each read from ToolTip, and both null and empty count as not set.
				return !string.IsNullOrEmpty(ToolTip);
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Event arguments are built once per class from property expressions and reused by every
		/// instance's notifications.
		/// </summary>
		private static PropertyChangedEventArgs _layoutControlTypeChangeArgs =
			ObservableHelper.
			CreateArgs<DragSourceControlViewModel>(
			x => x.LayoutControlType);

		private static PropertyChangedEventArgs _iconUriChangeArgs =
			ObservableHelper.
			CreateArgs<DragSourceControlViewModel>(
			x => x.IconUri);

		private static PropertyChangedEventArgs _isDirectoryChangeArgs =
			ObservableHelper.
			CreateArgs<DragSourceControlViewModel>(
			x => x.IsDirectory);

		private static PropertyChangedEventArgs _isExpandedChangeArgs =
			ObservableHelper.
			CreateArgs<DragSourceControlViewModel>(
			x => x.IsExpanded);

		private static PropertyChangedEventArgs _childrenChangeArgs =
			ObservableHelper.
			CreateArgs<DragSourceControlViewModel>(
			x => x.Children);

		private static PropertyChangedEventArgs _toolTipChangeArgs =
			ObservableHelper.
			CreateArgs<DragSourceControlViewModel>(
			x => x.ToolTip);

		#endregion
	}
}
