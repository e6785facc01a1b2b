/*
 * View model for the "書式" tab of the form editor. It holds the list of format change entries and
 * three serial print settings: whether the command is shown, whether printing is checked, and the
 * button text. Each setter raises its change notification only when the value actually differs.
 * Entries are built by CreateFormatChangeItem, which registers each new child before giving it its
 * control type.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
	/// <summary>
	/// 書式直接変更タブのViewModelです。
	/// </summary>
	public sealed class FormatTabViewModel : FormEditChildViewModel
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormatTabViewModel()
		{
			// The tab caption is fixed at construction and never changes in this class.
			DisplayName = "書式";
		}

		/// <summary>
		/// 書式変更の項目と表示するリストです。
		/// </summary>
		public ObservableCollection<FormatChangeItemViewModel> FormatChangeItems
		{
			get
			{
				// The collection instance never changes, so bindings follow Add and Remove on it
				// rather than a property change.
				return _formatChangeItems;
			}
		}

		/// <summary>
		/// セリアルプリンタ印字のコマンドが表示されるかどうかです。
		/// </summary>
		public bool IsSerialPrintVisible
		{
			get
			{
				return _isSerialPrintVisible;
			}
			set
			{
				// Assigning the same value raises no notification, so bound views are not
				// refreshed needlessly.
				if(_isSerialPrintVisible != value)
				{
					_isSerialPrintVisible = value;
					NotifyPropertyChanged(_isSerialPrintVisibleChangeArgs);
				}
			}
		}

		/// <summary>
		/// セリアルプリンタの印刷をチェックするかどうかです。
		/// </summary>
		public bool IsSerialPrintChecked
		{
			get
			{
				return _isSerialPrintChecked;
			}
			set
			{
				if(_isSerialPrintChecked != value)
				{
					_isSerialPrintChecked = value;
					NotifyPropertyChanged(_isSerialPrintCheckedChangeArgs);
				}
			}
		}

		/// <summary>
		/// セリーナルプリンタ印字ボタンに表示する文字列です。
		/// </summary>
		public string SerialPrintDisplayText
		{
			get
			{
				return _serialPrintDisplayText;
			}
			set
			{
				// Plain string equality is used, so null and empty text count as different values
				// and switching between them raises a notification.
				if(_serialPrintDisplayText != value)
				{
					_serialPrintDisplayText = value;
					NotifyPropertyChanged(_serialPrintDisplayTextChangeArgs);
				}
			}
		}

		private FormatChangeItemViewModel CreateFormatChangeItem(LayoutControlType layoutControlType)
		{
			var item = new FormatChangeItemViewModel();
			// InitializeChild runs first so that the DisplayName change and notification from
			// setting LayoutControlType happen on a child that is already set up.
			InitializeChild(item);
			item.LayoutControlType = layoutControlType;
			return item;
		}

		/// <summary>
		/// 書式直接変更の項目
		/// </summary>
		private readonly ObservableCollection<FormatChangeItemViewModel> _formatChangeItems = new ObservableCollection<FormatChangeItemViewModel>();

		/// <summary>
		/// セリアルプリンタ印字のコマンドが表示されるかどうかです。
		/// </summary>
		private bool _isSerialPrintVisible = false;

		/// <summary>
		/// セリアルプリンタの印刷をチェックするかどうかです。
		/// </summary>
		private bool _isSerialPrintChecked = false;

		/// <summary>
		/// セリーナルプリンタ印字ボタンに表示する文字列です。
		/// </summary>
		private string _serialPrintDisplayText;

		#region PropertyChangedEventArgs

		private static PropertyChangedEventArgs _isSerialPrintVisibleChangeArgs = ObservableHelper.CreateArgs<FormatTabViewModel>(x => x.IsSerialPrintVisible);
		private static PropertyChangedEventArgs _isSerialPrintCheckedChangeArgs = ObservableHelper.CreateArgs<FormatTabViewModel>(x => x.IsSerialPrintChecked);
		private static PropertyChangedEventArgs _serialPrintDisplayTextChangeArgs = ObservableHelper.CreateArgs<FormatTabViewModel>(x => x.SerialPrintDisplayText);

		#endregion
	}
}
