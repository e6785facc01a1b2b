/*
 * Holds the editable state of one form in the data editor: header values each kept in a
 * ValueWrapper, variable-length optional items, detail rows, page collections grouped by Guid, and
 * separate lists for copied and cut rows. The constructor builds every command first, then creates
 * the UndoEx2 command manager for this instance, then subscribes to GensenZeigakuType so that a
 * change to that value runs RefreshItemRowsCommand. Views reach the behaviour only through the
 * ICommand properties. Their setters are private and are assigned in InitializeCommandFunction, so
 * each property is null until the constructor has called that method.
 */
namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Input;
    using Infragistics.Windows.DataPresenter;
    using Obtato.Elvevio.Domain.Model;
    using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
    using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
    using ICommand = System.Windows.Input.ICommand;
    using CommandManager = Obtato.Elvevio.Presentation.UIComponents.UndoEx2.CommandManager;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

    /// <summary>
    ///     帳票データ編集用ビューモデル。
    /// </summary>
    public partial class FormViewModel : MainContentViewModel
    {
        /// <summary>
        /// The using alias makes CommandManager mean the UndoEx2 type instead of the one in
        /// System.Windows.Input, which is also imported. It is assigned once in the constructor and
        /// receives this before the constructor has finished.
        /// </summary>
        private CommandManager IManager;
        /// <summary>
        /// The dictionary reference is readonly but its entries are not. Each Guid key maps to its
        /// own observable page collection, so pages for different keys are stored apart.
        /// </summary>
        private readonly Dictionary<Guid, ObservableCollection<PageViewModel>> _pagesDictionary = new Dictionary<Guid, ObservableCollection<PageViewModel>>();
        /// <summary>
        /// Detail rows are kept in an ObservableCollection so that bound views see rows being
        /// added, removed or moved without a full reset.
        /// </summary>
        private readonly ObservableCollection<FormItemRowDataViewModel> _formItems = new ObservableCollection<FormItemRowDataViewModel>();
        /// <summary>
        /// Starts as true rather than at the default false, so any check made before the first
        /// assignment sees it as set.
        /// </summary>
        private bool _isNotifiedItemRowTypeChanged = true;

        /// <summary>
        /// Copied and cut rows are held in two separate lists, each with its own bool flag below.
        /// This lets the copy and cut states be added, removed and checked independently.
        /// </summary>
        private readonly List<FormItemRowDataViewModel> _copyFormItems = new List<FormItemRowDataViewModel>();       // 行データのクリップボード用コピー
        private readonly List<FormItemRowDataViewModel> _cutFormItems = new List<FormItemRowDataViewModel>();        // 行データのクリップボード用切り取り
        private bool _isRowCopying;
        private bool _isRowCutting;

        private Customer _customerInputSupported;   // 入力支援対応の得意先の全て取得するのに使用する。

        // FormData.
        private readonly ValueWrapper<string> _formNo = new ValueWrapper<string>();
        /// <summary>
        /// Every header field has its own readonly wrapper, so the wrapper object never changes and
        /// only its value does. Nullable DateTime? and decimal? let a date or amount be left blank
        /// instead of being forced to a default such as zero.
        /// </summary>
        private readonly ValueWrapper<DateTime?> _formDate = new ValueWrapper<DateTime?>();
        private readonly ValueWrapper<string> _abstract = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _businessName = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownZip = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownAddress1 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownAddress2 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownTel = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownFax = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _salesPerson = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerCode = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerName = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerAddress1 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerAddress2 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerTel = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerFax = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerPosition = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerDepartment = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerContactPerson = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerTitle = new ValueWrapper<string>();
        /// <summary>
        /// The amount fields are all decimal? rather than double, so money values keep exact
        /// decimal digits and can still be empty.
        /// </summary>
        private readonly ValueWrapper<decimal?> _total = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _consumptionTax = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _gensenZeigaku = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _totalWithoutTax = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _recieptPrice = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _recieptIncludedTax = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _prevTotal = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _paidMoney = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _carryOver = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _thisBuy = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _thisTotal = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<string> _quoteSubject = new ValueWrapper<string>();                                        // 見積書件名
        private readonly ValueWrapper<string> _quoteDeliveryDueDate = new ValueWrapper<string>();                                // 見積書納期
        private readonly ValueWrapper<string> _quoteDealProcess = new ValueWrapper<string>();                                    // 見積書の取引過程
        private readonly ValueWrapper<string> _quoteDeliveryPlace = new ValueWrapper<string>();                                  // 見積書納入場所
        private readonly ValueWrapper<string> _quoteExpirationDate = new ValueWrapper<string>();                                 // 見積書有効期限
        /// <summary>
        /// The tax settings use enum-typed wrappers instead of strings, so only the defined
        /// TaxCounting and GensenZeigakuType values can be held.
        /// </summary>
        private readonly ValueWrapper<TaxCounting> _taxCounting = new ValueWrapper<TaxCounting>();
        /// <summary>
        /// The constructor subscribes to ValueChanged on GensenZeigakuType, so changing this value
        /// refreshes the detail rows.
        /// </summary>
        private readonly ValueWrapper<GensenZeigakuType> _gensenZeigakuType = new ValueWrapper<GensenZeigakuType>();
        /// <summary>
        /// Nested collection: each inner collection holds one group of SalesPersonSealViewModel
        /// entries, and the outer collection holds those groups in order.
        /// </summary>
        private readonly ObservableCollection<ObservableCollection<SalesPersonSealViewModel>> _sealList = new ObservableCollection<ObservableCollection<SalesPersonSealViewModel>>();

        // 任意項目.
        private readonly ObservableCollection<ValueWrapper<string>> _optionalStrings = new ObservableCollection<ValueWrapper<string>>();
        private readonly ObservableCollection<ValueWrapper<decimal?>> _optionalNumbers = new ObservableCollection<ValueWrapper<decimal?>>();
        private readonly ObservableCollection<ValueWrapper<DateTime?>> _optionalDates = new ObservableCollection<ValueWrapper<DateTime?>>();

        // 帳票共通.
        private readonly ValueWrapper<string> _title = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _formNoStart = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _formNoEnd = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryDestination = new ValueWrapper<string>();

        private readonly ValueWrapper<string> _categoryCode = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _formDivision = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownCompayCode = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownMailAddress = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _ownHomepage = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerCorporateCode = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _billingCustomerCode = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _billingCustomerName = new ValueWrapper<string>();
        /// <summary>
        /// Seven numbered wrappers are kept here, separate from _customerZip. Each holds its own
        /// string and is not derived from that field in this code.
        /// </summary>
        private readonly ValueWrapper<string> _customerZip1 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip2 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip3 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip4 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip5 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip6 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerZip7 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _customerTelForYamato = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerCode = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerZip = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerAddress1 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerAddress2 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerName = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerContactPerson = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerTel = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _deliveryCustomerFax = new ValueWrapper<string>();
        private readonly ValueWrapper<DateTime?> _payDate = new ValueWrapper<DateTime?>();
        private readonly ValueWrapper<DateTime?> _deliveryDueDate = new ValueWrapper<DateTime?>();
        private readonly ValueWrapper<DateTime?> _cutoffDate = new ValueWrapper<DateTime?>();
        private readonly ValueWrapper<DateTime?> _issueDate = new ValueWrapper<DateTime?>();
        private readonly ValueWrapper<string> _detailCategoryOnlyReturnedOrDiscount = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _pageNum = new ValueWrapper<string>();
        /// <summary>
        /// Titles and amounts come in matching pairs, numbered 1 and 2. Each title wrapper sits
        /// beside the total or tax amount with the same number.
        /// </summary>
        private readonly ValueWrapper<string> _totalTitleByTax1 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _totalTitleByTax2 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _consumptionTaxTitle1 = new ValueWrapper<string>();
        private readonly ValueWrapper<string> _consumptionTaxTitle2 = new ValueWrapper<string>();
        private readonly ValueWrapper<decimal?> _totalAmountByTax1 = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _totalAmountByTax2 = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _consumptionTax1 = new ValueWrapper<decimal?>();
        private readonly ValueWrapper<decimal?> _consumptionTax2 = new ValueWrapper<decimal?>();

        private bool _isSaveFormButtonFocus;

        /// <summary>
        /// The order of steps matters. The event handler runs RefreshItemRowsCommand, so that
        /// command must already exist when ValueChanged can fire, and InitializeCommandFunction is
        /// therefore called first.
        /// </summary>
        public FormViewModel()
        {
            InitializeCommandFunction();
            // The manager is created after the commands, so any command property it reads through
            // this is already set.
            IManager = new CommandManager(this);
            // The handler ignores its sender and arguments and runs the refresh command with a
            // null parameter. It is never unsubscribed, but the wrapper is owned by this view
            // model, so the two have the same lifetime.
            GensenZeigakuType.ValueChanged += (s, e) =>
            {
                RefreshItemRowsCommand.Execute(null);
            };
        }

        /// <summary>
        ///     コマンド、機能を初期化する。
        /// </summary>
        private void InitializeCommandFunction()
        {
            // Commands built with one delegate get no can-execute check. Those built with two take
            // the check first and the action second. The second type argument is the parameter
            // type each action receives: a row view model, a page view model, or plain object.
            SaveFormDataCommand = new SimpleCommand<object, object>(SaveFormData);
            NotifiedItemRowTypeChangedCommand = new SimpleCommand<object, FormItemRowDataViewModel>(NotifiedItemRowTypeChanged);
            // Adding to either clipboard needs no precondition. Removing from one goes through a
            // can-execute check first.
            AddCopyClipboardCommand = new SimpleCommand<object, FormItemRowDataViewModel>(AddCopyClipboard);
            RemoveCopyClipboardCommand = new SimpleCommand<object, FormItemRowDataViewModel>(CanRemoveCopyClipboard, RemoveCopyClipboard);
            AddCutClipboardCommand = new SimpleCommand<object, FormItemRowDataViewModel>(AddCutClipboard);
            RemoveCutClipboardCommand = new SimpleCommand<object, FormItemRowDataViewModel>(CanRemoveCutClipboard, RemoveCutClipboard);
            ResetClipboardCommand = new SimpleCommand<object, object>(ResetClipboard);
            RemoveFormItemRowsCommand = new SimpleCommand<object, FormItemRowDataViewModel>(RemoveFormItemRows);
            // Paste and the three insert variants are all guarded by a can-execute check. Buttons
            // bound to them can therefore be disabled, for example when nothing is held to paste.
            PasteFormItemRowsCommand = new SimpleCommand<object, FormItemRowDataViewModel>(CanPasteRows, PasteFormItemRows);
            InsertFormItemRowsCommand = new SimpleCommand<object, FormItemRowDataViewModel>(CanInsertItemRows, InsertFormItemRows);
            InsertCopyItemRowsCommand = new SimpleCommand<object, FormItemRowDataViewModel>(CanInsertCopyItemRows, InsertCopyItemRows);
            InsertCutItemRowsCommand = new SimpleCommand<object, FormItemRowDataViewModel>(CanInsertCutItemRows, InsertCutItemRows);
            // The page moves take a PageViewModel parameter, and each is guarded by a can-execute
            // check.
            MoveNextPageCommand = new SimpleCommand<object, PageViewModel>(CanMoveNextPage, MoveNextPage);
            MovePreviousPageCommand = new SimpleCommand<object, PageViewModel>(CanMovePreviousPage, MovePreviousPage);
            // Created last, but still inside this method, so it exists before the constructor
            // subscribes the handler that runs it.
            RefreshItemRowsCommand = new SimpleCommand<object, object>(RefreshItemRows);
        }

        /// <summary>
        ///     フォームデータ保存する。
        /// </summary>
        public ICommand SaveFormDataCommand { get; private set; }

        /// <summary>
        ///     次のページに移動する。
        /// </summary>
        public ICommand MoveNextPageCommand { get; private set; }

        /// <summary>
        ///     前のページに移動する。
        /// </summary>
        public ICommand MovePreviousPageCommand { get; private set; }

        /// <summary>
        ///     明細行の種類変更を通知する。
        /// </summary>
        public ICommand NotifiedItemRowTypeChangedCommand { get; private set; }

        /// <summary>
        ///     コピーをクリップボードに追加する。
        /// </summary>
        public ICommand AddCopyClipboardCommand { get; private set; }

        /// <summary>
        ///     コピーをクリップボードから削除する。
        /// </summary>
        public ICommand RemoveCopyClipboardCommand { get; private set; }
    }
}
