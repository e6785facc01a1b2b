/*
 * Holds the editable values of one detail row of a form, copies them to and from a FormItemBase
 * model, and keeps the row's amount and the parent form's totals in step with edits. Setting Model
 * loads every field through the property setters while IsLoading is on, and SaveFormItemModel
 * writes them back, with the extra Detail fields only when the model is a
 * FormItemBaseHanbaiClassic. The unit price, quantity, amount, tax class and row type setters
 * first run a Changing hook. That hook may veto the value, recompute Price from quantity × unit
 * price, or ask the parent FormViewModel to recalculate its totals. Text edits on an Empty row
 * promote it to Normal. IsLoading is the shared guard that stops these hooks while the class
 * assigns its own properties, so internal batches of assignments turn it on first and off
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using ICommand = System.Windows.Input.ICommand;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    /// <summary>
    /// モデル：FormItemBaseのPresentationModel。
    /// </summary>
    public class FormItemRowDataViewModel : FormChildViewModel, ICloneable
    {
        #region コンストラクタ(1)

        /// <summary>
        /// デフォルトコンストラクタ。
        /// </summary>
        public FormItemRowDataViewModel()
        {
            // コマンド初期化
            InitializeCommandFunction();
        }

        #endregion

        #region プロパティ(11)

        /// <summary>
        /// ローディング状況を取得または設定します
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return this._isLoading;
            }
            set
            {
                // The guard is a plain bool, not a counter, so any code that sets it back to false
                // ends it for outer callers too; PropertyChanged is raised only on a real change.
                if (this._isLoading != value)
                {
                    this._isLoading = value;
                    // Uses the cached static event args declared at the bottom of the class, as do
                    // most setters here.
                    this.NotifyPropertyChanged(_isLoadingChangeArgs);
                }
            }
        }

        /// <summary>
        /// モデル情報を作成/保持します。
        /// </summary>
        public FormItemBase Model
        {
            get { return _model; }
            set
            {
                // An assignment that compares equal to the current model skips both the reload and
                // the notification.
                if (_model != value)
                {
                    // Stored before loading because LoadFormItemModel tests this.Model, not its
                    // argument, when deciding whether to read the Detail fields.
                    _model = value;
                    // モデル：FormItemBasePresentationModelを引き上げます。
                    OnModelChanged();
                    // Raised only after OnModelChanged has loaded the fields, so a listener on
                    // Model already sees the new ProductCode, Price and the rest.
                    NotifyPropertyChanged(_modelChangeArgs);
                }
            }
        }

        /// <summary>
        /// 商品コードを作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public string ProductCode
        {
            get { return _productCode; }
            set
            {
                // Empty text is stored as null, so "" and null count as the same value: setting ""
                // on a null field raises no notification and runs no hook. ResetData relies on
                // this to clear text fields.
                value = value == string.Empty ? null : value;
                if (_productCode != value)
                {
                    _productCode = value;
                    // 商品コード変更後の処理を実行する
                    OnProductCodeChanged();
                    // The hook runs before this notification, so an Empty row has already been
                    // promoted to Normal when listeners hear of the new code.
                    NotifyPropertyChanged(_productCodeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 商品名を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public string ProductName
        {
            get { return _productName; }
            set
            {
                // Same empty-to-null rule and Empty-to-Normal promotion as ProductCode.
                value = value == string.Empty ? null : value;
                if (_productName != value)
                {
                    _productName = value;
                    OnProductNameChanged();
                    NotifyPropertyChanged(_productNameChangeArgs);
                }
            }
        }

        /// <summary>
        /// 単位を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public string Unit
        {
            get { return _unit; }
            set
            {
                // Same empty-to-null rule as ProductCode; OnUnitChanged may promote an Empty row.
                value = value == string.Empty ? null : value;
                if (_unit != value)
                {
                    _unit = value;
                    OnUnitChanged();
                    NotifyPropertyChanged(_unitChangeArgs);
                }
            }
        }

        /// <summary>
        /// 単価を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public decimal? Each
        {
            get { return _each; }
            set
            {
                if (_each != value)
                {
                    // The hook receives the old and new value while _each still holds the old one.
                    // A false return drops the assignment: the stored value stays and no
                    // notification is raised.
                    if (OnEachChanging(_each, value) == false)
                    {
                        return;
                    }
                    // Stored only after the hook returns, so code that runs inside the hook, such
                    // as the form's total recalculation, still reads the old Each.
                    _each = value;
                    NotifyPropertyChanged(_eachChangeArgs);
                }
            }
        }

        /// <summary>
        /// 数量を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public decimal? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    // Same veto rule as Each: a false return from OnQuantityChanging keeps the old
                    // quantity.
                    if (OnQuantityChanging(_quantity, value) == false)
                    {
                        return;
                    }
                    _quantity = value;
                    NotifyPropertyChanged(_quantityChangeArgs);
                }
            }
        }

        /// <summary>
        /// 金額を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public decimal? Price
        {
            get { return _price; }
            set
            {
                if (_price != value)
                {
                    // OnPriceChanging assigns Price itself while the guard is on, so
                    // PropertyChanged for Price is raised by that nested assignment and once more
                    // below.
                    if (OnPriceChanging(_price, value) == false)
                    {
                        return;
                    }
                    _price = value;
                    NotifyPropertyChanged(_priceChangeArgs);
                }
            }
        }

        /// <summary>
        /// 摘要を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public string Note
        {
            get { return _note; }
            set
            {
                // Same empty-to-null rule as ProductCode; OnNoteChanged may promote an Empty row.
                value = value == string.Empty ? null : value;
                if (_note != value)
                {
                    _note = value;
                    OnNoteChanged();
                    NotifyPropertyChanged(_noteChangeArgs);
                }
            }
        }

        /// <summary>
        /// 消費税区分を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public TaxClass TaxClass
        {
            get { return _taxClass; }
            set
            {
                if (_taxClass != value)
                {
                    if (OnTaxClassChanging(_taxClass, value) == false)
                    {
                        return;
                    }

                    // The hook may already have written _taxClass so the totals see it; this
                    // repeats the store and then notifies.
                    _taxClass = value;
                    NotifyPropertyChanged(_taxClassChangeArgs);
                }
            }
        }

        /// <summary>
        /// 行種類を作成/保持します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public ItemType ItemType
        {
            get { return _itemType; }
            set
            {
                if (_itemType != value)
                {
                    // A false return leaves _itemType unchanged; the hook may then queue a
                    // dispatcher callback that raises the notification so the bound control shows
                    // the old type again.
                    if (OnItemTypeChanging(_itemType, value) == false)
                    {
                        return;
                    }

                    _itemType = value;
                    NotifyPropertyChanged(_itemTypeChangeArgs);
                }
            }
        }

        #region 旧販売伝票レギュラー明細データ項目

        /// <summary>
        /// 伝票日付を作成/保持します。
        /// </summary>
        public DateTime? DetailFormDate
        {
            get { return _detailFormDate; }
            set
            {
                // The Detail properties have no hooks: they only store and notify, and take no
                // part in the price or total calculations of this class.
                if (_detailFormDate != value)
                {
                    _detailFormDate = value;
                    NotifyPropertyChanged(_detailFormDateChangeArgs);
                }
            }
        }

        /// <summary>
        /// 伝票番号を作成/保持します。
        /// </summary>
        public string DetailFormNo
        {
            get { return _detailFormNo; }
            set
            {
                // Held as text, but SaveFormItemModel turns it into the model's int? with
                // int.Parse, so it must be empty, null or integer text when saving, or the parse
                // throws.
                if (_detailFormNo != value)
                {
                    _detailFormNo = value;
                    NotifyPropertyChanged(_detailFormNoChangeArgs);
                }
            }
        }

        /// <summary>
        /// 売上額を作成/保持します。
        /// </summary>
        public decimal? DetailSaleMoney
        {
            get { return _detailSaleMoney; }
            set
            {
                if (_detailSaleMoney != value)
                {
                    _detailSaleMoney = value;
                    NotifyPropertyChanged(_detailSaleMoneyChangeArgs);
                }
            }
        }

        /// <summary>
        /// 受領金額を作成/保持します。
        /// </summary>
        public decimal? DetailPaidMoney
        {
            get { return _detailPaidMoney; }
            set
            {
                if (_detailPaidMoney != value)
                {
                    _detailPaidMoney = value;
                    NotifyPropertyChanged(_detailPaidMoneyChangeArgs);
                }
            }
        }
        /// <summary>
        /// 消費税区分を作成/保持します。
        /// </summary>
        public string DetailTaxClass
        {
            get { return _detailTaxClass; }
            set
            {
                if (_detailTaxClass != value)
                {
                    _detailTaxClass = value;
                    NotifyPropertyChanged(_detailTaxClassChangeArgs);
                }
            }
        }

        /// <summary>
        /// 消費税区分略号を作成/保持します。
        /// </summary>
        public string DetailTaxClassSimbol
        {
            get { return _detailTaxClassSimbol; }
            set
            {
                if (_detailTaxClassSimbol != value)
                {
                    _detailTaxClassSimbol = value;
                    NotifyPropertyChanged(_detailTaxClassSimbolChangeArgs);
                }
            }
        }

        /// <summary>
        /// ケース入数を作成/保持します。
        /// </summary>
        public decimal? DetailNumberOfCase
        {
            get { return _detailNumberOfCase; }
            set
            {
                if (_detailNumberOfCase != value)
                {
                    _detailNumberOfCase = value;
                    NotifyPropertyChanged(_detailNumberOfCaseChangeArgs);
                }
            }
        }

        /// <summary>
        /// ケースを作成/保持します。
        /// </summary>
        public decimal? DetailCase
        {
            get { return _detailCase; }
            set
            {
                if (_detailCase != value)
                {
                    _detailCase = value;
                    NotifyPropertyChanged(_detailCaseChangeArgs);
                }
            }
        }

        /// <summary>
        /// 型番を作成/保持します。
        /// </summary>
        public string DetailModelNumber
        {
            get { return _detailModelNumber; }
            set
            {
                if (_detailModelNumber != value)
                {
                    _detailModelNumber = value;
                    NotifyPropertyChanged(_detailModelNumberChangeArgs);
                }
            }
        }

        /// <summary>
        /// 色を作成/保持します。
        /// </summary>
        public string DetailColor
        {
            get { return _detailColor; }
            set
            {
                if (_detailColor != value)
                {
                    _detailColor = value;
                    NotifyPropertyChanged(_detailColorChangeArgs);
                }
            }
        }

        /// <summary>
        /// サイズを作成/保持します。
        /// </summary>
        public string DetailSize
        {
            get { return _detailSize; }
            set
            {
                if (_detailSize != value)
                {
                    _detailSize = value;
                    NotifyPropertyChanged(_detailSizeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 科目を作成/保持します。
        /// </summary>
        public string DetailSubject
        {
            get { return _detailSubject; }
            set
            {
                if (_detailSubject != value)
                {
                    _detailSubject = value;
                    NotifyPropertyChanged(_detailSubjectChangeArgs);
                }
            }
        }
        /// <summary>
        /// 税抜金額を作成/保持します。
        /// </summary>
        public decimal? DetailTotalWithoutTax
        {
            get { return _detailTotalWithoutTax; }
            set
            {
                if (_detailTotalWithoutTax != value)
                {
                    _detailTotalWithoutTax = value;
                    NotifyPropertyChanged(_detailTotalWithoutTaxChangeArgs);
                }
            }
        }
        /// <summary>
        /// 消費税を作成/保持します。
        /// </summary>
        public decimal? DetailConsumptionTax
        {
            get { return _detailConsumptionTax; }
            set
            {
                if (_detailConsumptionTax != value)
                {
                    _detailConsumptionTax = value;
                    NotifyPropertyChanged(_detailConsumptionTaxChangeArgs);
                }
            }
        }
        /// <summary>
        /// 見積単価を作成/保持します。
        /// </summary>
        public decimal? DetailQuotePrice
        {
            get { return _detailQuotePrice; }
            set
            {
                if (_detailQuotePrice != value)
                {
                    _detailQuotePrice = value;
                    NotifyPropertyChanged(_detailQuotePriceChangeArgs);
                }
            }
        }
        /// <summary>
        /// 返・値のみ区分を作成/保持します。
        /// </summary>
        public string DetailCategoryOnlyReturnedOrDiscount
        {
            get { return _detailCategoryOnlyReturnedOrDiscount; }
            set
            {
                if (_detailCategoryOnlyReturnedOrDiscount != value)
                {
                    _detailCategoryOnlyReturnedOrDiscount = value;
                    // Notifies by property name rather than through cached event args; listeners
                    // see the same property name either way.
                    NotifyPropertyChanged(nameof(DetailCategoryOnlyReturnedOrDiscount));
                }
            }
        }

        #endregion

        /// <summary>
        /// 一覧からデータ行までの行インデックス(※ヘッダー行を考慮)を作成/保持します。
        /// </summary>
        public int DataIndex
        {
            get { return _dataIndex; }
            set
            {
                // No equality check: every assignment raises PropertyChanged, even with the same
                // index.
                _dataIndex = value;
                NotifyPropertyChanged(_dataIndexChangeArgs);
            }
        }

        /// <summary>
        /// 当該データのコピー状況を作成/保持します。
        /// </summary>
        public bool IsCopying
        {
            get { return _isCopying; }
            set
            {
                if (_isCopying != value)
                {
                    _isCopying = value;
                    NotifyPropertyChanged(_isCopyingChangeArgs);
                }
            }
        }

        /// <summary>
        /// 当該データの切り取り状況を作成/保持します。
        /// </summary>
        public bool IsCutting
        {
            get { return _isCutting; }
            set
            {
                if (_isCutting != value)
                {
                    _isCutting = value;
                    NotifyPropertyChanged(_isCuttingChangeArgs);
                }
            }
        }

        /// <summary>
        /// 行インデックスを作成/保持します。
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                if (_rowIndex != value)
                {
                    _rowIndex = value;
                    NotifyPropertyChanged(_rowIndexChangeArgs);
                }
            }
        }

        /// <summary>
        /// サポート対象品の登録状況を作成/保持します。
        /// </summary>
        public Product ProductInputSupported
        {
            get { return _productInputSupported; }
            set
            {
                // No equality check either: the hook and the notification run on every assignment.
                // The default hook does nothing and is an override point.
                _productInputSupported = value;
                OnProductInputSupportedChanged();
                NotifyPropertyChanged(_productInputSupportedChangeArgs);
            }
        }

        #endregion

        #region コマンド(1)

        /// <summary>
        /// コマンドを初期化
        /// </summary>
        private void InitializeCommandFunction()
        {
            // Built in the constructor so the command exists before any binding reads it; the
            // command parameter is ignored.
            this.ShowProductCandidateCommand = new SimpleCommand<object, object>(param =>
            {
                ShowProductCandidate();
            });
        }

        /// <summary>
        /// 商品候補ビューを表示します
        /// </summary>
        public ICommand ShowProductCandidateCommand { get; private set; }
        private static void ShowProductCandidate()
        {
        }

        #endregion

        #region メソッド(14)

        /// <summary>
        /// BaseFormItemにプロパティの変更を書き込みます。
        /// </summary>
        public virtual void SaveFormItemModel()
        {
            // モデルがnullの場合は汎用明細行モデルを生成する
            if (this.Model == null)
            {
                // Assigned to the field, not the Model property, so OnModelChanged does not run:
                // loading from this blank model would overwrite the row's current values before
                // they are copied into it. No Model notification is raised.
                this._model = new FormItem();
            }

            // Copies the same nine core fields that LoadFormItemModel reads, so a load followed by
            // a save round-trips them.
            this.Model.ProductCode = this.ProductCode;
            this.Model.ProductName = this.ProductName;
            this.Model.Unit = this.Unit;
            this.Model.Each = this.Each;
            this.Model.Quantity = this.Quantity;
            this.Model.Price = this.Price;
            this.Model.Note = this.Note;
            this.Model.TaxClass = this.TaxClass;
            this.Model.ItemType = this.ItemType;

            // 旧販売伝票レギュラーの場合
            if (!(this.Model is FormItemBaseHanbaiClassic model))
            {
                // Any other model type receives only the core fields; the Detail values stay in
                // the view model only.
                return;
            }
            // DetailFormDate。モデルと同じ形
            model.DetailFormDate = this.DetailFormDate;
            // DetailFormNo。モデルと異なる型
            model.DetailFormNo = string.IsNullOrEmpty(this.DetailFormNo) ? null : (int?)int.Parse(this.DetailFormNo);
            // DetailSaleMoney。モデルと同じ形
            model.DetailSaleMoney = this.DetailSaleMoney;
            // DetailPaidMoney。モデルと同じ形
            model.DetailPaidMoney = this.DetailPaidMoney;
            // DetailTaxClass。モデルと同じ形
            model.DetailTaxClass = this.DetailTaxClass;
            // DetailTaxClassSimbol。モデルと同じ形
            model.DetailTaxClassSimbol = this.DetailTaxClassSimbol;
            // DetailNumberOfCase。モデルと同じ形
            model.DetailNumberOfCase = this.DetailNumberOfCase;
            // DetailCase。モデルと同じ形
            model.DetailCase = this.DetailCase;
            // DetailModelNumber。モデルと同じ形
            model.DetailModelNumber = this.DetailModelNumber;
            // DetailColor。モデルと同じ形
            model.DetailColor = this.DetailColor;
            // DetailSize。モデルと同じ形
            model.DetailSize = this.DetailSize;
            // DetailSubject。モデルと同じ形
            model.DetailSubject = this.DetailSubject;
            // DetailTotalWithoutTax。モデルと同じ形
            model.DetailTotalWithoutTax = this.DetailTotalWithoutTax;
            // DetailConsumptionTax。モデルと同じ形
            model.DetailConsumptionTax = this.DetailConsumptionTax;
            // DetailQuotePrice。モデルと同じ形
            model.DetailQuotePrice = this.DetailQuotePrice;
            // DetailCategoryOnlyReturnedOrDiscount。モデルと同じ形
            model.DetailCategoryOnlyReturnedOrDiscount = this.DetailCategoryOnlyReturnedOrDiscount;

        }

        /// <summary>
        /// モデルの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual void OnModelChanged()
        {
            // The guard makes the Changing hooks accept the model's values as stored. Without it,
            // loading Each would recompute Price, a large amount could be vetoed, and loading
            // ItemType could run ResetData or the tax dialog.
            this.IsLoading = true;
            // Model must not be null here, because LoadFormItemModel reads formItem's members
            // directly.
            this.LoadFormItemModel(this.Model);
            this.IsLoading = false;
        }

        /// <summary>
        /// 商品コードにプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual void OnProductCodeChanged()
        {
            // Text edits matter to the row type only while the row is Empty; UpdateItemType then
            // promotes it to Normal.
            this.UpdateItemType();
        }

        /// <summary>
        /// 商品名にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual void OnProductNameChanged()
        {
            this.UpdateItemType();
        }

        /// <summary>
        /// 単位にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual void OnUnitChanged()
        {
            this.UpdateItemType();
        }

        /// <summary>
        /// 単価にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual bool OnEachChanging(decimal? oldValue, decimal? newValue)
        {
            // During loads, clones and resets, the incoming unit price is accepted as given, with
            // no recalculation.
            if (this.IsLoading)
            {
                return true;
            }
            // Only Normal and Empty rows derive Price from quantity × unit price; any other row
            // type accepts the unit price and leaves Price alone.
            if (this.ItemType != ItemType.Normal && this.ItemType != ItemType.Empty)
            {
                return true;
            }
            // Without a parent FormViewModel there is no rounding rule or total to update, so the
            // value is simply accepted.
            if (!(this.ParentContent is FormViewModel form))
            {
                return true;
            }
            // Example: if the new unit price times the current quantity rounds to 1000000000, that
            // is not below the limit, so the dialog appears and the setter drops the new unit
            // price. A null quantity gives a null amount, which always passes.
            if (!CanPriceChange(this.CalculatePrice(this.Quantity, newValue)))
            {
                this.ShowPriceOverflowDialog();
                return false;
            }
            // The guard lets the nested ItemType and Price assignments below skip their own hooks:
            // no ResetData and no second recalculation.
            this.IsLoading = true;

            // Captured before promotion so the form is told of a type change only when the row
            // really leaves Empty.
            var old = this.ItemType;

            // An Empty row becomes Normal as soon as a unit price is entered; any other type stays
            // as it is.
            this.ItemType = old == ItemType.Empty ? ItemType.Normal : old;

            // Price is stored before the totals are recalculated, so CalculateTotalPrice sees the
            // new amount even though Each itself is stored after this hook returns.
            this.Price = this.CalculatePrice(this.Quantity, newValue);
            form.CalculateTotalPrice();

            if (old == ItemType.Empty)
            {
                // The form hears of the row leaving Empty only after its totals have been updated.
                form.NotifiedItemRowTypeChangedCommand.Execute(this);
            }

            // The guard is released before returning true, after which the Each setter stores and
            // announces the new value.
            this.IsLoading = false;

            return true;
        }

        /// <summary>
        /// 数量にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual bool OnQuantityChanging(decimal? oldValue, decimal? newValue)
        {
            if (this.IsLoading)
            {
                return true;
            }
            if (this.ItemType != ItemType.Normal && this.ItemType != ItemType.Empty)
            {
                return true;
            }
            if (!(this.ParentContent is FormViewModel form))
            {
                return true;
            }
            // Same limit check as for the unit price, using the incoming quantity with the current
            // Each.
            if (!CanPriceChange(this.CalculatePrice(newValue, this.Each)))
            {
                this.ShowPriceOverflowDialog();
                return false;
            }
            this.IsLoading = true;

            var old = this.ItemType;

            this.ItemType = old == ItemType.Empty ? ItemType.Normal : old;

            // Example: quantity 3 with Each 1.5 gives 4.5, which is then rounded by the form's
            // fraction handling before being stored as Price.
            this.Price = CalculatePrice(newValue, this.Each);
            form.CalculateTotalPrice();

            // As with the unit price, the form is told only when the row was Empty before this
            // edit.
            if (old == ItemType.Empty)
            {
                form.NotifiedItemRowTypeChangedCommand.Execute(this);
            }

            this.IsLoading = false;

            return true;
        }

        /// <summary>
        /// 金額にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual bool OnPriceChanging(decimal? oldValue, decimal? newValue)
        {
            // Unlike the unit price and quantity hooks, this one has no row-type filter and no
            // limit check.
            if (this.IsLoading)
            {
                return true;
            }
            if (!(this.ParentContent is FormViewModel form))
            {
                return true;
            }
            // Turns the guard on before re-entering the Price setter below, so that nested call
            // stores the value without coming back here.
            this.IsLoading = true;

            var old = this.ItemType;

            this.ItemType = old == ItemType.Empty ? ItemType.Normal : old;

            // Re-enters the setter so _price already holds the new amount when CalculateTotalPrice
            // runs; the outer setter then stores the same value again.
            this.Price = newValue;
            form.CalculateTotalPrice();

            if (old == ItemType.Empty)
            {
                // Typing an amount into an Empty row also promotes it to Normal and reports the
                // change to the form.
                form.NotifiedItemRowTypeChangedCommand.Execute(this);
            }

            this.IsLoading = false;

            return true;
        }

        /// <summary>
        /// 摘要にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual void OnNoteChanged()
        {
            this.UpdateItemType();
        }

        /// <summary>
        /// 行種類にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual bool OnItemTypeChanging(ItemType oldValue, ItemType newValue)
        {
            // Internal assignments (loading, cloning, promotion from Empty, the revert callback
            // below) skip the reset and the dialog.
            if (this.IsLoading)
            {
                return true;
            }
            if (!(this.ParentContent is FormViewModel form))
            {
                return true;
            }
            // While the form's IsNotifiedItemRowTypeChanged is false, row-type changes are
            // accepted without resetting the row or updating totals.
            if (!form.IsNotifiedItemRowTypeChanged)
            {
                return true;
            }
            // Choosing a Tax row on a form whose FormType is not Payment needs per-row tax
            // counting. When the form counts tax as Excluded or Included, the user is asked before
            // the form switches to ExcludedDetailed.
            if (newValue == ItemType.Tax && Founder.FormType != FormType.Payment)
            {
                if (form.TaxCounting.Value == TaxCounting.Excluded || form.TaxCounting.Value == TaxCounting.Included)
                {
                    if (UnitySingleton.Container.Resolve<IDialogService>()
                            .Show(Resources.Message004_M006, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        // On No, the control is reverted later on the dispatcher. _itemType is
                        // first set to the rejected value so that assigning oldValue counts as a
                        // change and raises PropertyChanged, while the guard keeps this hook from
                        // running again.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            IsLoading = true;
                            _itemType = newValue;
                            this.ItemType = oldValue;
                            IsLoading = false;
                        }));
                        // Veto: the ItemType setter returns without storing newValue.
                        return false;
                    }
                    else
                    {
                        // On Yes, the whole form switches to ExcludedDetailed and the row change
                        // goes ahead.
                        form.TaxCounting.Value = TaxCounting.ExcludedDetailed;
                    }
                }
            }

            // Clears the row for the new type under ResetData's own guard, before the totals are
            // recalculated.
            this.ResetData(newValue);

            // Stored early so CalculateTotalPrice counts the row under its new type; the setter
            // stores it again afterwards.
            _itemType = newValue;
            form.CalculateTotalPrice();

            // Only a change away from Empty is reported to the form here.
            if (oldValue == ItemType.Empty)
            {
                form.NotifiedItemRowTypeChangedCommand.Execute(this);
            }

            return true;
        }

        /// <summary>
        /// 行種別による消費税区分を変更する関数
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        protected virtual bool OnTaxClassChanging(TaxClass oldValue, TaxClass newValue)
        {
            if (this.IsLoading)
            {
                return true;
            }
            if (!(this.ParentContent is FormViewModel form))
            {
                return true;
            }
            if (!form.IsNotifiedItemRowTypeChanged)
            {
                return true;
            }
            // Uses the same IsNotifiedItemRowTypeChanged gate as the row-type hook. The field is
            // written before the totals are recalculated so they use the new tax class.
            _taxClass = newValue;
            form.CalculateTotalPrice();

            return true;
        }

        /// <summary>
        /// 行種別を更新します。
        /// </summary>
        protected void UpdateItemType()
        {
            // The checks run in order: parent form, guard, current type. Only a row that is still
            // Empty and edited outside a load is promoted.
            if (!(this.ParentContent is FormViewModel form))
            {
                return;
            }
            if (this.IsLoading)
            {
                return;
            }
            if (this.ItemType != ItemType.Empty)
            {
                return;
            }
            // The guard makes the promotion skip OnItemTypeChanging, which would otherwise call
            // ResetData and wipe the text that was just entered.
            this.IsLoading = true;

            this.ItemType = ItemType.Normal;

            this.IsLoading = false;
            // The form is notified once the guard is off and the row already reads as Normal.
            form.NotifiedItemRowTypeChangedCommand.Execute(this);
        }

        /// <summary>
        /// サポート対象品の登録状況にプロパティの変更が通知された時に実行する関数を作成/保持します。
        /// </summary>
        protected virtual void OnProductInputSupportedChanged() { }

        /// <summary>
        /// 消費税計算区分を取得します。
        /// </summary>
        /// <returns></returns>
        protected virtual TaxCounting GetTaxCounting()
        {
            // Uses an as-cast, so a ParentContent that is not a FormViewModel gives a
            // NullReferenceException; call this only for a row that sits in a form.
            return (this.ParentContent as FormViewModel).TaxCounting.Value;
        }

        /// <summary>
        /// 行データーをロードします。
        /// </summary>
        /// <param name="formItem"></param>
        private void LoadFormItemModel(FormItemBase formItem)
        {
            // 品コードを作成/保持する
            this.ProductCode = formItem.ProductCode;
            // 品名を作成/保持する
            this.ProductName = formItem.ProductName;
            // 単位を作成/保持する
            this.Unit = formItem.Unit;
            // 単価を作成/保持する
            this.Each = formItem.Each;
            // 数量を作成/保持する
            this.Quantity = formItem.Quantity;
            // 金額を作成/保持する
            this.Price = formItem.Price;
            // 摘要を作成/保持する
            this.Note = formItem.Note;
            // 消費税区分を作成/保持する
            this.TaxClass = formItem.TaxClass;
            // 行種類を作成/保持する
            this.ItemType = formItem.ItemType;

            // FormItemBaseの派生クラス：FormItemBaseHanbaiClassicの場合追加プロパティを表示する。
            if (!(this.Model is FormItemBaseHanbaiClassic hanbai))
            {
                // Any other model leaves the Detail properties holding whatever values they had
                // before this load.
                return;
            }
            // 伝票日付
            this.DetailFormDate = hanbai.DetailFormDate;
            // 伝票No
            this.DetailFormNo = !hanbai.DetailFormNo.HasValue ? null : hanbai.DetailFormNo.ToString();
            // 売上額
            this.DetailSaleMoney = hanbai.DetailSaleMoney;
            // 受領金額
            this.DetailPaidMoney = hanbai.DetailPaidMoney;
            // 消費税区分
            this.DetailTaxClass = hanbai.DetailTaxClass;
            // 消費税区分略号
            this.DetailTaxClassSimbol = hanbai.DetailTaxClassSimbol;
            // ケース入数
            this.DetailNumberOfCase = hanbai.DetailNumberOfCase;
            // ケース
            this.DetailCase = hanbai.DetailCase;
            // 型番
            this.DetailModelNumber = hanbai.DetailModelNumber;
            // 色
            this.DetailColor = hanbai.DetailColor;
            // サイズ
            this.DetailSize = hanbai.DetailSize;
            // 科目
            this.DetailSubject = hanbai.DetailSubject;
            // 税抜金額
            this.DetailTotalWithoutTax = hanbai.DetailTotalWithoutTax;
            // 消費税
            this.DetailConsumptionTax = hanbai.DetailConsumptionTax;
            // 見積単価
            this.DetailQuotePrice = hanbai.DetailQuotePrice;
            // 返値のみ区分
            this.DetailCategoryOnlyReturnedOrDiscount = hanbai.DetailCategoryOnlyReturnedOrDiscount;
        }

        /// <summary>
        /// 金額を計算します。
        /// </summary>
        /// <param name="quantity"></param>
        /// <param name="each"></param>
        /// <returns></returns>
        private decimal? CalculatePrice(decimal? quantity, decimal? each)
        {
            // 親フォーム
            if (!(this.ParentContent is FormViewModel form))
            {
                // With no parent form there is no rounding rule, so the amount is null.
                return null;
            }
            // A missing quantity or unit price also gives null, which CanPriceChange accepts.
            if (!quantity.HasValue || !each.HasValue)
            {
                return null;
            }
            // Example: quantity 2 and unit price 150.5 multiply to 301.0, and Round then applies
            // the form's BasicFractionHandling to that product.
            return NumberHelper.Round(form.Founder.BasicFractionHandling, quantity.Value * each.Value);
        }

        /// <summary>
        /// 指定行種類に伴い、各項目の値をリセットします。
        /// </summary>
        /// <param name="itemType"></param>
        protected virtual void ResetData(ItemType itemType)
        {
            // The guard lets each assignment below be stored directly, with no price
            // recalculation, no veto and no Empty-to-Normal promotion. The text setters store the
            // empty strings as null.
            this.IsLoading = true;
            switch (itemType)
            {
                // A Normal row is blanked: text fields null, and unit price, quantity and amount
                // null.
                case ItemType.Normal:
                    this.ProductCode = string.Empty;
                    this.ProductName = string.Empty;
                    this.Unit = string.Empty;
                    this.Each = null;
                    this.Quantity = null;
                    this.Price = null;
                    this.Note = string.Empty;

                    // A normal row starts with TaxClass.Five. The other row types get 不課税.
                    this.TaxClass = TaxClass.Five;
                    break;
                // A tax row gets a fixed product name, an amount of 0 rather than null, and
                // TaxClass.Off.
                case ItemType.Tax:
                    this.ProductCode = string.Empty;
                    this.ProductName = "消費税";
                    this.Unit = string.Empty;
                    this.Each = null;
                    this.Quantity = null;
                    this.Price = 0;
                    this.Note = string.Empty;

                    this.TaxClass = TaxClass.Off;
                    break;
                // Every other row type, Empty included, is blanked the same way as a Normal row.
                default:
                    this.ProductCode = string.Empty;
                    this.ProductName = string.Empty;
                    this.Unit = string.Empty;
                    this.Each = null;
                    this.Quantity = null;
                    this.Price = null;
                    this.Note = string.Empty;

                    this.TaxClass = TaxClass.Off;
                    break;
            }

            // Within this class, ResetData is called only from OnItemTypeChanging while the guard
            // is off, so turning it off here restores the earlier state.
            this.IsLoading = false;
        }

        private static bool CanPriceChange(decimal? price)
        {
            // Both bounds are exclusive: 999999999.99 passes, while 1000000000 and -1000000000
            // fail.
            const decimal Max = 1000000000;
            const decimal Min = -1000000000;

            if (price.HasValue)
            {
                return price < Max && price > Min;
            }
            else
            {
                // A null amount always passes, since there is nothing to overflow.
                return true;
            }
        }

        private void ShowPriceOverflowDialog()
        {
            // Shown when a unit price or quantity edit would push the amount past the limit; the
            // calling hook then vetoes the edit.
            UnitySingleton.Container.Resolve<IDialogService>().Show(Resources.Message004_M012,
                MessageBoxButton.OK, MessageBoxImage.Information);

            // Refreshes the table display through Founder once the dialog call has returned.
            Founder.RefreshTableDisplay();
        }

        public virtual object Clone()
        {
            // Always creates the base type; a subclass must override this virtual method to clone
            // as its own type.
            var formItem = new FormItemRowDataViewModel();

            // The parent links are copied first so the clone belongs to the same form as the
            // source.
            formItem.Parent = this.Parent;
            formItem.ParentContent = this.ParentContent;
            formItem.Founder = this.Founder;

            // The guard is on while the core fields are copied, so Price is copied as it is rather
            // than recomputed, and no dialog or ResetData runs.
            formItem.IsLoading = true;
            formItem.ProductCode = this.ProductCode;
            formItem.ProductName = this.ProductName;
            formItem.Unit = this.Unit;
            formItem.Each = this.Each;
            formItem.Quantity = this.Quantity;
            formItem.Price = this.Price;
            formItem.Note = this.Note;
            formItem.TaxClass = this.TaxClass;
            formItem.ItemType = this.ItemType;
            formItem.IsLoading = false;
            // The Detail setters have no hooks, so they are copied after the guard is off.
            formItem.DetailSaleMoney = this.DetailSaleMoney;
            formItem.DetailPaidMoney = this.DetailPaidMoney;
            formItem.DetailTaxClass = this.DetailTaxClass;
            formItem.DetailTaxClassSimbol = this.DetailTaxClassSimbol;
            formItem.DetailNumberOfCase = this.DetailNumberOfCase;
            formItem.DetailCase = this.DetailCase;
            formItem.DetailModelNumber = this.DetailModelNumber;
            formItem.DetailColor = this.DetailColor;
            formItem.DetailSize = this.DetailSize;
            formItem.DetailSubject = this.DetailSubject;
            formItem.DetailTotalWithoutTax = this.DetailTotalWithoutTax;
            formItem.DetailConsumptionTax = this.DetailConsumptionTax;
            formItem.DetailQuotePrice = this.DetailQuotePrice;
            formItem.DetailCategoryOnlyReturnedOrDiscount = this.DetailCategoryOnlyReturnedOrDiscount;

            // The clone has no Model, so calling SaveFormItemModel on it creates a new FormItem.
            return formItem;
        }
        #endregion

        #region フィールド(33)

        /// <summary>
        /// 変更通知の識別子
        /// </summary>
        private static PropertyChangedEventArgs _isLoadingChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.IsLoading);
        /// <summary>
        /// Each args object is built once per type from a property lambda and reused by every
        /// notification of that property.
        /// </summary>
        private static PropertyChangedEventArgs _modelChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.Model);
        private static PropertyChangedEventArgs _productCodeChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.ProductCode);
        private static PropertyChangedEventArgs _productNameChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.ProductName);
        private static PropertyChangedEventArgs _unitChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.Unit);
        private static PropertyChangedEventArgs _eachChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.Each);
        private static PropertyChangedEventArgs _quantityChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.Quantity);
        private static PropertyChangedEventArgs _priceChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.Price);
        private static PropertyChangedEventArgs _noteChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.Note);
        private static PropertyChangedEventArgs _taxClassChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.TaxClass);
        private static PropertyChangedEventArgs _itemTypeChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.ItemType);
        private static PropertyChangedEventArgs _detailFormDateChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailFormDate);
        private static PropertyChangedEventArgs _detailFormNoChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailFormNo);
        private static PropertyChangedEventArgs _detailSaleMoneyChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailSaleMoney);
        private static PropertyChangedEventArgs _detailPaidMoneyChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailPaidMoney);
        private static PropertyChangedEventArgs _detailTaxClassChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailTaxClass);
        private static PropertyChangedEventArgs _detailTaxClassSimbolChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailTaxClassSimbol);
        private static PropertyChangedEventArgs _detailNumberOfCaseChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailNumberOfCase);
        private static PropertyChangedEventArgs _detailCaseChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailCase);
        private static PropertyChangedEventArgs _detailModelNumberChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailModelNumber);
        private static PropertyChangedEventArgs _detailColorChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailColor);
        private static PropertyChangedEventArgs _detailSizeChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailSize);
        private static PropertyChangedEventArgs _detailSubjectChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailSubject);
        private static PropertyChangedEventArgs _detailTotalWithoutTaxChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailTotalWithoutTax);
        private static PropertyChangedEventArgs _detailConsumptionTaxChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailConsumptionTax);
        private static PropertyChangedEventArgs _detailQuotePriceChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailQuotePrice);
        private static PropertyChangedEventArgs _detailCategoryOnlyReturnedOrDiscountChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DetailCategoryOnlyReturnedOrDiscount);
        private static PropertyChangedEventArgs _dataIndexChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.DataIndex);
        private static PropertyChangedEventArgs _isCopyingChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.IsCopying);
        private static PropertyChangedEventArgs _isCuttingChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.IsCutting);
        private static PropertyChangedEventArgs _rowIndexChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.RowIndex);
        private static PropertyChangedEventArgs _productInputSupportedChangeArgs = ObservableHelper.CreateArgs<FormItemRowDataViewModel>(x => x.ProductInputSupported);

        /// <summary>
        /// Starts false, so the hooks are active from construction on; OnModelChanged, Clone,
        /// ResetData and the hooks turn it on around their own assignments.
        /// </summary>
        private bool _isLoading = false;

        /// <summary>
        /// 汎用明細行モデル
        /// </summary>
        protected FormItemBase _model;

        /// <summary>
        /// 商品コード変数
        /// </summary>
        private string _productCode;

        /// <summary>
        /// 商品名変数
        /// </summary>
        private string _productName;

        /// <summary>
        /// 単位変数
        /// </summary>
        private string _unit;

        /// <summary>
        /// 単価変数
        /// </summary>
        private decimal? _each;

        /// <summary>
        /// 数量変数
        /// </summary>
        private decimal? _quantity;

        /// <summary>
        /// 金額変数
        /// </summary>
        private decimal? _price;

        /// <summary>
        /// 摘要変数
        /// </summary>
        private string _note;

        /// <summary>
        /// 消費税区分変数
        /// </summary>
        private TaxClass _taxClass;

        /// <summary>
        /// 行種の区分変数
        /// </summary>
        private ItemType _itemType;

        private DateTime? _detailFormDate;

        /// <summary>
        /// Held as text; LoadFormItemModel converts it from the model's int?, and SaveFormItemModel
        /// parses it back.
        /// </summary>
        private string _detailFormNo;

        private decimal? _detailSaleMoney;

        private decimal? _detailPaidMoney;

        private string _detailTaxClass;

        private string _detailTaxClassSimbol;

        private decimal? _detailNumberOfCase;

        private decimal? _detailCase;

        private string _detailModelNumber;

        private string _detailColor;

        private string _detailSize;

        private string _detailSubject;

        private decimal? _detailTotalWithoutTax;

        private decimal? _detailConsumptionTax;

        private decimal? _detailQuotePrice;

        private string _detailCategoryOnlyReturnedOrDiscount;

        private int _dataIndex;

        private bool _isCopying;

        private bool _isCutting;

        private int _rowIndex;

        private Product _productInputSupported;
        #endregion
    }
}
