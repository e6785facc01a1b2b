/*
 * A view model for a popup that edits layout properties of the controls selected in the form
 * editor. It holds one backing field per editable setting: data and number or date formats, table
 * structure, lines, fonts, position and size, page and tile settings. Most properties share one
 * setter pattern: compare with the stored value, store it, optionally run an On...Changed hook,
 * then raise a change notification from a cached argument object. Some setters instead call an
 * On...Changing hook with the old and new values before storing. Commands open and close the
 * popup, choose or resize images on the selection, and copy the layout to the remaining pages
 * after a yes/no confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using Unity;

using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor {
	/// <summary>
	/// レイアウトプロパティポップアップVMクラス
	/// </summary>
	public partial class LayoutPropertyPopupViewModel : ChildViewModelBase {
		#region フィールド

		/// <summary>
		/// The owning form editor view model; the setter notifies only when a different reference
		/// is assigned.
		/// </summary>
		private FormEditViewModel _founder;

		private MainContentViewModel _parentContent;

		/// <summary>
		/// True while the popup window is shown: set by LoadedWindowCommand and cleared by
		/// CloseWindowCommand.
		/// </summary>
		private bool _isLayoutPropertyOpened;

		private bool _isLoading = false;

		/// <summary>
		/// Controls the popup currently edits; SelectImage and RestoreImageSize enumerate it, so it
		/// must be set before those commands run.
		/// </summary>
		private IEnumerable<ISelectable> _selectedControls;

		private ItemFooterType? _tableItemFooterType;
		private string _tableItemFooterText;
		private bool _isUseSeal;
		private int? _sealCount;
		/// <summary>
		/// Many settings here are nullable; because their setters compare with !=, a switch between
		/// null and any value, such as null to false, counts as a change and is notified.
		/// </summary>
		private StringOrientation? _stringOrientation;
		private bool _isUseBackground;
		private Brush _background;
		private bool? _isUseBackgroundTheme;
		private bool _isUseBackgroundStripe;
		private bool? _isBackgroundStripe;
		private Brush _backgroundStripe;
		/// <summary>
		/// Each line setting is a flag, a brush and a nullable LineType, repeated for each side,
		/// each corner, vertical lines and the table's header, item and footer lines.
		/// </summary>
		private bool _isUseLine;
		private Brush _lineBrush;
		private bool? _isUseLineTheme;
		private LineType? _lineType;
		private bool _isUseBoxBorder;
		private bool _isSetLeftLine;
		private Brush _leftLineBrush;
		private LineType? _leftLineType;
		private bool _isSetTopLine;
		private Brush _topLineBrush;
		private LineType? _topLineType;
		private bool _isSetRightLine;
		private Brush _rightLineBrush;
		private LineType? _rightLineType;
		private bool _isSetBottomLine;
		private Brush _bottomLineBrush;
		private LineType? _bottomLineType;
		private bool _isSetTopLeftCornerLine;
		private Brush _topLeftCornerLineBrush;
		private LineType? _topLeftCornerLineType;
		private bool _isSetTopRightCornerLine;
		private Brush _topRightCornerLineBrush;
		private LineType? _topRightCornerLineType;
		private bool _isSetBottomRightCornerLine;
		private Brush _bottomRightCornerLineBrush;
		private LineType? _bottomRightCornerLineType;
		private bool _isSetBottomLeftCornerLine;
		private Brush _bottomLeftCornerLineBrush;
		private LineType? _bottomLeftCornerLineType;
		private bool _isSetVerticalLine;
		private bool _isUseVerticalLine;
		private Brush _verticalLineBrush;
		private LineType? _verticalLineType;
		private bool _isUseTableBorder;
		private bool _isSetHeaderBottomLine;
		private Brush _headerBottomLineBrush;
		private LineType? _headerBottomLineType;
		private bool _isSetItemHorizontalLine;
		private Brush _itemHorizontalLineBrush;
		private LineType? _itemHorizontalLineType;
		private bool _isSetFooterTopLine;
		private Brush _footerTopLineBrush;
		private LineType? _footerTopLineType;
		private bool? _isUseLeftLineTheme;
		private bool? _isUseTopLineTheme;
		private bool? _isUseRightLineTheme;
		private bool? _isUseBottomLineTheme;
		private bool? _isUseTopLeftCornerLineTheme;
		private bool? _isUseTopRightCornerLineTheme;
		private bool? _isUseBottomRightCornerLineTheme;
		private bool? _isUseBottomLeftCornerLineTheme;
		private bool? _isUseVerticalLineTheme;
		private bool? _isUseHeaderBottomLineTheme;
		private bool? _isUseItemHorizontalLineTheme;
		private bool? _isUseFooterTopLineTheme;
		private bool _isUseTextStyle;
		/// <summary>
		/// Fully qualified so the field is typed as the WPF media font family.
		/// </summary>
		private System.Windows.Media.FontFamily _fontFamily;
		private IEnumerable<System.Windows.Media.FontFamily> _systemFontFamilies;
		private double? _fontSize;
		private bool? _isBold;
		private bool? _isItalic;
		private bool? _isUnderline;
		/// <summary>
		/// Qualified because both this domain namespace and System.Windows are imported and both
		/// define HorizontalAlignment and VerticalAlignment, so the short names would be ambiguous.
		/// </summary>
		private Obtato.Elvevio.Domain.Model.HorizontalAlignment? _horizontalAlignment;
		private Obtato.Elvevio.Domain.Model.VerticalAlignment? _verticalAlignment;
		private Brush _foreground;
		private bool? _isUseFontTheme;
		private bool _isUseLayout;
		private bool _isUseCoordinate;
		private double? _x;
		private double? _y;
		private bool _isUseHeight;
		private double? _height;
		private bool _isUseWidth;
		private double? _width;
		private bool _isUsePageOnly;
		private bool? _isFirstPageOnly;
		private bool? _isLastPageOnly;
		private bool _isUseImage;
		private Guid? _imageId;
		private bool _isUseForm;
		private bool _isSupplyForm;
		private PageSize _pageSize;
		private double? _pageHeight;
		private double? _pageWidth;
		private bool _isUseSection;
		private bool _isUseRestPage;
		private int _sectionCount;
		private bool _isUseTile;
		private double? _topBottomMargin;
		private double? _rightLeftMargin;
		private int _columnCount;
		private int _rowCount;
		private bool isExpand;

		/// <summary>
		/// The choice lists are readonly, so the collection instances are never replaced and a
		/// binding made once keeps seeing later changes to their contents.
		/// </summary>
		private readonly ObservableCollection<string> _dateFormatStrings
			= new ObservableCollection<string>();

		private readonly ObservableCollection<NumberOfPagesFormat> _numberOfPagesFormats
			= new ObservableCollection<NumberOfPagesFormat>();

		private readonly ObservableCollection<ItemFooterType> _tableItemFooterTypes
			= new ObservableCollection<ItemFooterType>();

		private readonly ObservableCollection<int> _sealCounts
			= new ObservableCollection<int>();

		private readonly ObservableCollection<LineType> _lineTypes
			= new ObservableCollection<LineType>();

		private readonly ObservableCollection<double> _fontSizes
			= new ObservableCollection<double>();

		private readonly ObservableCollection<PageSize> _pageSizes
			= new ObservableCollection<PageSize>();

		private readonly ObservableCollection<int> _sectionCounts
			= new ObservableCollection<int>();

		private readonly ObservableCollection<int> _columnCounts
			= new ObservableCollection<int>();

		private readonly ObservableCollection<int> _rowCounts
			= new ObservableCollection<int>();

		#endregion


		#region コンストラクタ
		/// <summary>
		/// Commands are created before the lists are filled, so every command property is already
		/// set when InitializeList runs.
		/// </summary>
		public LayoutPropertyPopupViewModel() {
			DisplayName = "レイアウトプロパティ";

			InitializeCommandFunction();
			InitializeList();
		}

		/// <summary>
		/// Creates one SimpleCommand per command property; SelectImageComamnd is the only one
		/// declared with LayoutPropertyPopupViewModel as its second type argument.
		/// </summary>
		private void InitializeCommandFunction() {
			LoadedWindowCommand = new SimpleCommand<object, object>(OnLoadedWindow);
			CloseWindowCommand = new SimpleCommand<object, object>(OnCloseWindow);
			SelectImageComamnd = new SimpleCommand<object, LayoutPropertyPopupViewModel>(SelectImage);
			RestoreImageSizeCommand = new SimpleCommand<object, object>(RestoreImageSize);
			CopyToRestPageCommand = new SimpleCommand<object, object>(CopyToRestPage);
			CloseCommand = new SimpleCommand<object, object>(CloseWindow);
		}

		#endregion

		#region コマンド
		public ICommand LoadedWindowCommand { get; private set; }

		/// <summary>
		/// Runs when the popup window has loaded and marks the popup as open.
		/// </summary>
		private void OnLoadedWindow(object args) {
			IsLayoutPropertyOpened = true;
		}

		public ICommand CloseWindowCommand { get; private set; }

		/// <summary>
		/// Clears the open flag first, then broadcasts "ActivateMainWindowMessage" with a null
		/// payload through the Mediator singleton.
		/// </summary>
		private void OnCloseWindow(object args) {
			IsLayoutPropertyOpened = false;
			Mediator.Instance.NotifyColleagues<object>("ActivateMainWindowMessage", null);
		}

		public ICommand SelectImageComamnd { get; private set; }

		/// <summary>
		/// Passes the current image ID to the dialog, or Guid.Empty when no ID is set. A null
		/// dialog result returns at once, leaving ImageId and all controls unchanged.
		/// </summary>
		private void SelectImage(object obj) {
			var imageId = ImageId ?? Guid.Empty;
			// The dialog service is resolved from the Unity container on each call rather than
			// kept in a field.
			var result = UnitySingleton.Container.Resolve<IDialogService>().ShowImageDisplay(imageId, ImageUseType.Image);
			if (result == null) {
				return;
			}

			// The chosen ID is stored here and also written to each selected control that
			// implements IImage; controls of other kinds are skipped by OfType.
			ImageId = result.ID;
			foreach (var x in SelectedControls.OfType<IImage>()) {
				x.Id = result.ID;
			}
		}

		public ICommand RestoreImageSizeCommand { get; private set; }

		/// <summary>
		/// Asks each selected image control to restore its size. Only when both height and width
		/// are in use does it copy that control's Height and Width into the popup.
		/// </summary>
		private void RestoreImageSize(object args) {
			foreach (var x in SelectedControls.OfType<IImage>()) {
				x.RestoreImageSize();
				if (IsUseHeight && IsUseWidth) {
					var imageVM = x as ImageViewModel;
					// Each loop pass overwrites these values. With two images restored to 100×50
					// and 200×80, the popup ends showing 80 high and 200 wide, the last image's
					// size.
					Height = imageVM.Height;
					Width = imageVM.Width;
				}
			}
		}

		public ICommand CopyToRestPageCommand { get; private set; }

		/// <summary>
		/// Works only when the parent content is a LayoutViewModel; for any other parent, or none,
		/// it returns without showing a message.
		/// </summary>
		private void CopyToRestPage(object args) {
			var vm = ParentContent as LayoutViewModel;
			if (vm == null) {
				return;
			}

			// The yes/no question is owned by the main window, and its text comes from the
			// resource Message004_M025.
			var result = UnitySingleton.Container.Resolve<IDialogService>().Show(
				GetMainWindow(),
				Resources.Message004_M025,
				MessageBoxButton.YesNo,
				MessageBoxImage.Question
				);
			// Any answer other than Yes stops here, so the copy runs only after explicit
			// confirmation.
			if (result != MessageBoxResult.Yes) {
				return;
			}

			vm.CopyToRestPage();
		}

		public ICommand CloseCommand { get; private set; }

		/// <summary>
		/// Raises the close request. Unlike OnCloseWindow, it does not touch IsLayoutPropertyOpened
		/// or send the activate message.
		/// </summary>
		private void CloseWindow(object o) {
			RaiseCloseRequest();
		}

		#endregion

		#region プロパティ
		/// <summary>
		/// Setters compare with != before assigning, so assigning the same value raises no
		/// notification.
		/// </summary>
		public FormEditViewModel Founder {
			get => _founder;
			set {
				if (_founder != value) {
					_founder = value;
					NotifyPropertyChanged(_founderChangeArgs);
				}
			}
		}

		public MainContentViewModel ParentContent {
			get => _parentContent;
			set {
				if (_parentContent != value) {
					_parentContent = value;
					NotifyPropertyChanged(_parentContentChangeArgs);
				}
			}
		}

		/// <summary>
		/// Bound state of the popup; toggled by the loaded and close handlers.
		/// </summary>
		public bool IsLayoutPropertyOpened {
			get => _isLayoutPropertyOpened;
			set {
				if (_isLayoutPropertyOpened != value) {
					_isLayoutPropertyOpened = value;
					NotifyPropertyChanged(_isLayoutPropertyOpenedChangeArgs);
				}
			}
		}

		public bool IsLoading {
			get => _isLoading;
			set {
				if (_isLoading != value) {
					_isLoading = value;
					NotifyPropertyChanged(_isLoadingChangeArgs);
				}
			}
		}

		/// <summary>
		/// A null assignment is ignored, so once set, the selection can be replaced but never
		/// cleared. On a change, OnSelectedControlsChanged runs after the field is stored and
		/// before listeners get the notification.
		/// </summary>
		public IEnumerable<ISelectable> SelectedControls {
			get => _selectedControls;
			set {
				if (_selectedControls != value && value != null) {
					_selectedControls = value;
					OnSelectedControlsChanged();
					NotifyPropertyChanged(_selectedControlsChangeArgs);
				}
			}
		}

		private bool _isUseData;
		/// <summary>
		/// Like the other IsUse... flags in this file, it only stores and notifies; no hook runs.
		/// </summary>
		public bool IsUseData {
			get => _isUseData;
			set {
				if (_isUseData != value) {
					_isUseData = value;
					NotifyPropertyChanged(_isUseDataChangeArgs);
				}
			}
		}

		private bool _isEditData;
		public bool IsEditData {
			get => _isEditData;
			set {
				if (_isEditData != value) {
					_isEditData = value;
					NotifyPropertyChanged(_isEditDataChangeArgs);
				}
			}
		}

		private string _dataText;
		/// <summary>
		/// String comparison is by value, so assigning an equal string does not call
		/// OnDataTextChanged.
		/// </summary>
		public string DataText {
			get => _dataText;
			set {
				if (_dataText != value) {
					_dataText = value;
					OnDataTextChanged();
					NotifyPropertyChanged(_dataTextChangeArgs);
				}
			}
		}

		private string _formatExample;
		public string FormatExample {
			get => _formatExample;
			set {
				if (_formatExample != value) {
					_formatExample = value;
					NotifyPropertyChanged(_formatExampleChangeArgs);
				}
			}
		}

		private bool _isUseStringFormat;
		public bool IsUseStringFormat {
			get => _isUseStringFormat;
			set {
				if (_isUseStringFormat != value) {
					_isUseStringFormat = value;
					NotifyPropertyChanged(_isUseStringFormatChangeArgs);
				}
			}
		}

		private string _stringPrefix;
		/// <summary>
		/// The prefix and suffix setters call their hook before notifying, so the hook reads the
		/// new value from the property.
		/// </summary>
		public string StringPrefix {
			get => _stringPrefix;
			set {
				if (_stringPrefix != value) {
					_stringPrefix = value;
					OnStringPrefixChanged();
					NotifyPropertyChanged(_stringPrefixChangeArgs);
				}
			}
		}

		private string _stringSuffix;
		public string StringSuffix {
			get => _stringSuffix;
			set {
				if (_stringSuffix != value) {
					_stringSuffix = value;
					OnStringSuffixChanged();
					NotifyPropertyChanged(_stringSuffixChangeArgs);
				}
			}
		}

		private bool _isUseNumFormat;
		public bool IsUseNumFormat {
			get => _isUseNumFormat;
			set {
				if (_isUseNumFormat != value) {
					_isUseNumFormat = value;
					NotifyPropertyChanged(_isUseNumFormatChangeArgs);
				}
			}
		}

		private bool? _isDisplayComma;
		/// <summary>
		/// Tri-state setting; the hook runs for any move between true, false and null.
		/// </summary>
		public bool? IsDisplayComma {
			get => _isDisplayComma;
			set {
				if (_isDisplayComma != value) {
					_isDisplayComma = value;
					OnIsDisplayCommaChanged();
					NotifyPropertyChanged(_isDisplayCommaChangeArgs);
				}
			}
		}

		private bool? _isDisplayZero;
		public bool? IsDisplayZero {
			get => _isDisplayZero;
			set {
				if (_isDisplayZero != value) {
					_isDisplayZero = value;
					OnIsDisplayZeroChanged();
					NotifyPropertyChanged(_isDisplayZeroChangeArgs);
				}
			}
		}

		private NumberPrefix? _numberPrefix;
		/// <summary>
		/// The property shares its name with the NumberPrefix type, so within this class the bare
		/// name can refer to either.
		/// </summary>
		public NumberPrefix? NumberPrefix {
			get => _numberPrefix;
			set {
				if (_numberPrefix != value) {
					_numberPrefix = value;
					OnNumberPrefixChanged();
					NotifyPropertyChanged(_numberPrefixChangeArgs);
				}
			}
		}

		private NumberSuffix? _numberSuffix;
		public NumberSuffix? NumberSuffix {
			get => _numberSuffix;
			set {
				if (_numberSuffix != value) {
					_numberSuffix = value;
					OnNumberSuffixChanged();
					NotifyPropertyChanged(_numberSuffixChangeArgs);
				}
			}
		}

		private NegateFormat? _numberNegate;
		public NegateFormat? NumberNegate {
			get => _numberNegate;
			set {
				if (_numberNegate != value) {
					_numberNegate = value;
					OnNumberNegateChanged();
					NotifyPropertyChanged(_numberNegateChangeArgs);
				}
			}
		}

		private bool _isUseDateFormat;
		public bool IsUseDateFormat {
			get => _isUseDateFormat;
			set {
				if (_isUseDateFormat != value) {
					_isUseDateFormat = value;
					NotifyPropertyChanged(_isUseDateFormatChangeArgs);
				}
			}
		}

		/// <summary>
		/// Exposes the readonly list of date format choices for binding.
		/// </summary>
		public ObservableCollection<string> DateFormatStrings => _dateFormatStrings;

		private string _dateFormatString;
		/// <summary>
		/// OnDateFormatStringChanged runs after the new string is stored.
		/// </summary>
		public string DateFormatString {
			get => _dateFormatString;
			set {
				if (_dateFormatString != value) {
					_dateFormatString = value;
					OnDateFormatStringChanged();
					NotifyPropertyChanged(_dateFormatStringChangeArgs);
				}
			}
		}

		private bool _isUsePageFormat;
		public bool IsUsePageFormat {
			get => _isUsePageFormat;
			set {
				if (_isUsePageFormat != value) {
					_isUsePageFormat = value;
					NotifyPropertyChanged(_isUsePageFormatChangeArgs);
				}
			}
		}

		/// <summary>
		/// Read-only access to the page-count format choices; the list instance never changes.
		/// </summary>
		public ObservableCollection<NumberOfPagesFormat> NumberOfPagesFormats
		=> _numberOfPagesFormats;

		private NumberOfPagesFormat? _numberOfPagesFormat;
		/// <summary>
		/// Nullable selection; OnNumberOfPagesFormatChanged runs on any change, including to or
		/// from null.
		/// </summary>
		public NumberOfPagesFormat? NumberOfPagesFormat {
			get => _numberOfPagesFormat;
			set {
				if (_numberOfPagesFormat != value) {
					_numberOfPagesFormat = value;
					OnNumberOfPagesFormatChanged();
					NotifyPropertyChanged(_numberOfPagesFormatChangeArgs);
				}
			}
		}

		private bool _isUseHideIfGensenEmpty;
		public bool IsUseHideIfGensenEmpty {
			get => _isUseHideIfGensenEmpty;
			set {
				if (_isUseHideIfGensenEmpty != value) {
					_isUseHideIfGensenEmpty = value;
					NotifyPropertyChanged(_isUseHideIfGensenEmptyChangeArgs);
				}
			}
		}

		private bool? _hideIfGensenEmpty;
		/// <summary>
		/// The hook sees the already stored value, as in the other ...Changed setters.
		/// </summary>
		public bool? HideIfGensenEmpty {
			get => _hideIfGensenEmpty;
			set {
				if (_hideIfGensenEmpty != value) {
					_hideIfGensenEmpty = value;
					OnHideIfGensenEmptyChanged();
					NotifyPropertyChanged(_hideIfGensenEmptyChangeArgs);
				}
			}
		}

		//
		// Table
		//
		private bool _isUseTable;
		/// <summary>
		/// Table-related availability flags only store and notify; no hook runs for them.
		/// </summary>
		public bool IsUseTable {
			get => _isUseTable;
			set {
				if (_isUseTable != value) {
					_isUseTable = value;
					NotifyPropertyChanged(_isUseTableChangeArgs);
				}
			}
		}

		//
		// Table Column
		//
		private bool _isUseTableColumn;
		public bool IsUseTableColumn {
			get => _isUseTableColumn;
			set {
				if (_isUseTableColumn != value) {
					_isUseTableColumn = value;
					NotifyPropertyChanged(_isUseTableColumnChangeArgs);
				}
			}
		}

		//
		// Table Row
		//
		private bool _isUseTableRow;
		public bool IsUseTableRow {
			get => _isUseTableRow;
			set {
				if (_isUseTableRow != value) {
					_isUseTableRow = value;
					NotifyPropertyChanged(_isUseTableRowChangeArgs);
				}
			}
		}

		//
		// Table Footer
		//
		private bool _isUseTableFooter;
		public bool IsUseTableFooter {
			get => _isUseTableFooter;
			set {
				if (_isUseTableFooter != value) {
					_isUseTableFooter = value;
					NotifyPropertyChanged(_isUseTableFooterChangeArgs);
				}
			}
		}

		private int? _tableColumnCount;
		/// <summary>
		/// The Changing hook runs before the field is updated and receives the old and new counts.
		/// Going from 3 to 5, it is called with (3, 5) while TableColumnCount still returns 3.
		/// </summary>
		public int? TableColumnCount {
			get => _tableColumnCount;
			set {
				if (_tableColumnCount != value) {
					OnTableColumnCountChanging(_tableColumnCount, value);
					_tableColumnCount = value;
					NotifyPropertyChanged(_tableColumnCountChangeArgs);
				}
			}
		}

		private int? _tableItemRowCount;
		/// <summary>
		/// Same order as TableColumnCount: the hook gets (old, new) while the field still holds the
		/// old count.
		/// </summary>
		public int? TableItemRowCount {
			get => _tableItemRowCount;
			set {
				if (_tableItemRowCount != value) {
					OnTableItemRowCountChanging(_tableItemRowCount, value);
					_tableItemRowCount = value;
					NotifyPropertyChanged(_tableItemRowCountChangeArgs);
				}
			}
		}

		private int? _tableItemFooterRowCount;
		/// <summary>
		/// Footer row count follows the same pre-store hook order.
		/// </summary>
		public int? TableItemFooterRowCount {
			get => _tableItemFooterRowCount;
			set {
				if (_tableItemFooterRowCount != value) {
					OnTableItemFooterRowCountChanging(_tableItemFooterRowCount, value);
					_tableItemFooterRowCount = value;
					NotifyPropertyChanged(_tableItemFooterRowCountChangeArgs);
				}
			}
		}

		private bool? _isShowTableFooter;
		/// <summary>
		/// OnIsShowTableFooterChanged runs after storing, including on a change to or from null.
		/// </summary>
		public bool? IsShowTableFooter {
			get => _isShowTableFooter;
			set {
				if (_isShowTableFooter != value) {
					_isShowTableFooter = value;
					OnIsShowTableFooterChanged();
					NotifyPropertyChanged(_isShowTableFooterChangeArgs);
				}
			}
		}

		private int? _tableFooterColumnCount;
		/// <summary>
		/// The hook gets the previous and requested footer column counts before the value is
		/// stored.
		/// </summary>
		public int? TableFooterColumnCount {
			get => _tableFooterColumnCount;
			set {
				if (_tableFooterColumnCount != value) {
					OnTableFooterColumnCountChanging(_tableFooterColumnCount, value);
					_tableFooterColumnCount = value;
					NotifyPropertyChanged(_tableFooterColumnCountChangeArgs);
				}
			}
		}

		private bool _isUseColumn;
		public bool IsUseColumn {
			get => _isUseColumn;
			set {
				if (_isUseColumn != value) {
					_isUseColumn = value;
					NotifyPropertyChanged(_isUseColumnChangeArgs);
				}
			}
		}

		private double? _columnWidth;
		/// <summary>
		/// A change from null to a width, or back, also calls OnColumnWidthChanging, with null as
		/// the old or new value.
		/// </summary>
		public double? ColumnWidth {
			get => _columnWidth;
			set {
				if (_columnWidth != value) {
					OnColumnWidthChanging(_columnWidth, value);
					_columnWidth = value;
					NotifyPropertyChanged(_columnWidthChangeArgs);
				}
			}
		}

		private bool _isUseColumnHideIfGensenEmpty;
		public bool IsUseColumnHideIfGensenEmpty {
			get => _isUseColumnHideIfGensenEmpty;
			set {
				if (_isUseColumnHideIfGensenEmpty != value) {
					_isUseColumnHideIfGensenEmpty = value;
					NotifyPropertyChanged(_isUseColumnHideIfGensenEmptyChangeArgs);
				}
			}
		}

		private bool? _columnHideIfGensenEmpty;
		/// <summary>
		/// The hook runs after storing, on any change among true, false and null.
		/// </summary>
		public bool? ColumnHideIfGensenEmpty {
			get => _columnHideIfGensenEmpty;
			set {
				if (_columnHideIfGensenEmpty != value) {
					_columnHideIfGensenEmpty = value;
					OnColumnHideIfGensenEmptyChanged();
					NotifyPropertyChanged(_columnHideIfGensenEmptyChangeArgs);
				}
			}
		}

		//
		// Table Row Panel
		//
		private bool _isUseTableRowPanel;
		public bool IsUseTableRowPanel {
			get => _isUseTableRowPanel;
			set {
				if (_isUseTableRowPanel != value) {
					_isUseTableRowPanel = value;
					NotifyPropertyChanged(_isUseTableRowPanelChangeArgs);
				}
			}
		}

		private bool _isUseRow;
		public bool IsUseRow {
			get => _isUseRow;
			set {
				if (_isUseRow != value) {
					_isUseRow = value;
					NotifyPropertyChanged(_isUseRowChangeArgs);
				}
			}
		}

		private int? _tableRowSectionCount;
		/// <summary>
		/// Unlike the neighbouring count setters, this one stores first and then calls an
		/// ...Changed hook with no arguments.
		/// </summary>
		public int? TableRowSectionCount {
			get => _tableRowSectionCount;
			set {
				if (_tableRowSectionCount != value) {
					_tableRowSectionCount = value;
					OnTableRowSectionCountChanged();
					NotifyPropertyChanged(_tableRowSectionCountChangeArgs);
				}
			}
		}

		private double? _tableRowHeight;
		/// <summary>
		/// OnTableRowHeightChanging gets the old and new heights while the field still holds the
		/// old one.
		/// </summary>
		public double? TableRowHeight {
			get => _tableRowHeight;
			set {
				if (_tableRowHeight != value) {
					OnTableRowHeightChanging(_tableRowHeight, value);
					_tableRowHeight = value;
					NotifyPropertyChanged(_tableRowHeightChangeArgs);
				}
			}
		}

		private bool _isUseItemRowFooter;
		/// <summary>
		/// Plain flag: it stores and notifies without any hook.
		/// </summary>
		public bool IsUseItemRowFooter {
			get => _isUseItemRowFooter;
			set {
				if (_isUseItemRowFooter != value) {
					_isUseItemRowFooter = value;
					NotifyPropertyChanged(_isUseItemRowFooterChangeArgs);
				}
			}
		}
		#endregion
	}
}
