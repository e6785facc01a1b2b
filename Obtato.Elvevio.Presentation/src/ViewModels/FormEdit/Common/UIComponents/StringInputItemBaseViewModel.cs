/*
 * Holds one string form item as a wrapped value plus prefix and suffix text, and keeps
 * DisplayString in step with them. Replacing the Data wrapper, a ValueChanged event from the
 * current wrapper, and a prefix or suffix change all end in UpdateDisplayString.
 * UpdateDisplayString blanks the text when there is no value or when ParentContent has switched
 * off this item's layout control type, and otherwise formats it through FormatHelper.
 * OnDisplayStringChanged passes the change up to a LeftAlignPanelViewModel parent so the panel can
 * rebuild its own text. Save writes the string format fields only when Model exists and is a
 * TextBox.
 */
using System.ComponentModel;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 文字列入力項目ベースViewModel
    /// </summary>
    public class StringInputItemBaseViewModel : InputFormItemViewModel, IStringFormat, IData, IDisplayString
    {
        /// <summary>
        /// データ変更通知変数
        /// </summary>
        private static PropertyChangedEventArgs _dataChangeArgs = ObservableHelper.CreateArgs<StringInputItemBaseViewModel>(x => x.Data);

        /// <summary>
        /// 書式前部区切文字変更通知変数
        /// </summary>
        private static PropertyChangedEventArgs _stringPrefixChangeArgs = ObservableHelper.CreateArgs<StringInputItemBaseViewModel>(x => x.StringPrefix);

        /// <summary>
        /// 書式後部区切文字変更通知変数
        /// </summary>
        private static PropertyChangedEventArgs _stringSuffixChangeArgs = ObservableHelper.CreateArgs<StringInputItemBaseViewModel>(x => x.StringSuffix);

        /// <summary>
        /// データ
        /// </summary>
        private ValueWrapper<string> _data = new ValueWrapper<string>();

        /// <summary>
        /// 書式前部区切文字
        /// </summary>
        private string _stringPrefix;

        /// <summary>
        /// 書式後部区切文字
        /// </summary>
        private string _stringSuffix;


        #region プロパティ

        /// <summary>
        /// データ
        /// </summary>
        public ValueWrapper<string> Data
        {
            get { return _data; }
            set
            {
                // Assigning the wrapper that is already held does nothing, so DataValueChanged is
                // not attached a second time to that same wrapper.
                if (_data != value)
                {
                    _data = value;
                    NotifyPropertyChanged(_dataChangeArgs);
                    // Subscribing routes later edits to the wrapper's Value, not just replacement
                    // of the wrapper, through DataValueChanged to UpdateDisplayString.
                    _data.ValueChanged += DataValueChanged;

                    // The new wrapper may already carry a value, so the display text is rebuilt at
                    // once instead of waiting for its next ValueChanged.
                    UpdateDisplayString();
                }
            }
        }

        /// <summary>
        /// 書式前部区切文字
        /// </summary>
        public string StringPrefix
        {
            get { return _stringPrefix; }
            set
            {
                // Changing the prefix raises PropertyChanged and then calls OnStringPrefixChanged,
                // which rebuilds DisplayString.
                if (_stringPrefix != value)
                {
                    _stringPrefix = value;
                    NotifyPropertyChanged(_stringPrefixChangeArgs);
                    OnStringPrefixChanged();
                }
            }
        }

        /// <summary>
        /// 書式後部区切文字
        /// </summary>
        public string StringSuffix
        {
            get { return _stringSuffix; }
            set
            {
                // As with the prefix, setting the suffix calls OnStringSuffixChanged, which
                // rebuilds DisplayString.
                if (_stringSuffix != value)
                {
                    _stringSuffix = value;
                    NotifyPropertyChanged(_stringSuffixChangeArgs);
                    OnStringSuffixChanged();
                }
            }
        }

        #endregion
        #region メソッド

        /// <summary>
        /// Resets the item to left and center alignment with no value and empty prefix and suffix,
        /// after the base class has done its own setup for the given control type.
        /// </summary>
        public override void Initialize(LayoutControlType controlType)
        {
            base.Initialize(controlType);
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Center;
            Data.Value = null;
            // The backing fields start as null, so on the first Initialize empty text differs from
            // null and both setters run, each calling UpdateDisplayString.
            StringPrefix = string.Empty;
            StringSuffix = string.Empty;
        }

        /// <summary>
        /// Returns before doing anything when no model is attached; subclasses that need a model
        /// must create it before calling this.
        /// </summary>
        public override void Save()
        {
            if (Model == null)
            {
                return;
            }

            // The base class saves its part before the cast, so a model that is not a TextBox
            // still gets the base fields but no string format.
            base.Save();
            var model = Model as TextBox;
            if (model == null)
            {
                return;
            }

            model.Data.FormatType = BoxFormatType.String;
            model.Data.StringPrefix = StringPrefix;
            model.Data.StringSuffix = StringSuffix;
        }

        /// <summary>
        /// Adds nothing to the base load; subclasses read the value, prefix and suffix from their
        /// own model.
        /// </summary>
        protected override void Load()
        {
            base.Load();
        }

        /// <summary>
        /// 表示文字列が変更された時の処理
        /// </summary>
        protected override void OnDisplayStringChanged()
        {
            // Only a LeftAlignPanelViewModel parent is told about the change; any other parent, or
            // no parent, is left untouched.
            var parent = Parent as LeftAlignPanelViewModel;
            if (parent != null)
            {
                //パネルの表示文字列を更新
                parent.UpdateDisplayString();
            }
        }

        /// <summary>
        /// データが変更された時の処理
        /// </summary>
        protected virtual void OnDataChanged()
        {
            UpdateDisplayString();
        }

        /// <summary>
        /// 書式前部区切文字が変更された時の処理
        /// </summary>
        protected virtual void OnStringPrefixChanged()
        {
            UpdateDisplayString();
        }

        /// <summary>
        /// 書式後部区切文字が変更された時の処理
        /// </summary>
        protected virtual void OnStringSuffixChanged()
        {
            UpdateDisplayString();
        }

        /// <summary>
        /// 表示文字列を更新
        /// </summary>
        public void UpdateDisplayString()
        {
            // The empty check comes first, so an item with no text never reaches IsInvisible and
            // its throw for unlisted control types. For example, Data.Value of "" gives an empty
            // DisplayString whatever LayoutControlType is.
            if (Data == null || string.IsNullOrEmpty(Data.Value))
            {
                DisplayString = string.Empty;
                return;
            }

            // An item whose visibility switch is off shows nothing even when it holds text, so a
            // hidden item adds no text to a parent panel's string.
            if (IsInvisible())
            {
                DisplayString = string.Empty;
                return;
            }

            // Only reached with a non-empty value on a visible item; the prefix and suffix are
            // passed as they stand, and may be empty or null.
            DisplayString = FormatHelper.StringFormatToDisplayString(Data.Value, StringPrefix, StringSuffix);
        }

        /// <summary>
        /// 表示にならないか
        /// </summary>
        private bool IsInvisible()
        {
            // Each control type maps to exactly one visibility switch on ParentContent. The item
            // counts as invisible when that switch is off. A fixed text box has no switch and is
            // never hidden.
            switch (LayoutControlType)
            {
                // Lets a fixed text box be refreshed without reading ParentContent at all.
                case LayoutControlType.StringTextBox:
                    return false;
                case LayoutControlType.Title:
                    // Every other listed type reads its own switch on ParentContent, so
                    // ParentContent must be set before a non-empty value is displayed for these
                    // types.
                    return !ParentContent.IsTitleVisible; 
                case LayoutControlType.FormNo:
                    return !ParentContent.IsFormNoVisible; 
                case LayoutControlType.FormNoStart:
                    return !ParentContent.IsFormNoStartVisible; 
                case LayoutControlType.FormNoEnd:
                    return !ParentContent.IsFormNoEndVisible; 
                case LayoutControlType.Abstract:
                    return !ParentContent.IsAbstractVisible; 
                case LayoutControlType.QuoteSubject:
                    return !ParentContent.IsQuoteSubjectVisible; 
                case LayoutControlType.QuoteDeliveryDueDate:
                    return !ParentContent.IsQuoteDeliveryDueDateVisible; 
                case LayoutControlType.QuoteDeliveryPlace:
                    return !ParentContent.IsQuoteDeliveryPlaceVisible; 
                case LayoutControlType.QuoteDealProcess:
                    return !ParentContent.IsQuoteDealProcessVisible; 
                case LayoutControlType.QuoteExpirationDate:
                    return !ParentContent.IsQuoteExpirationDateVisible; 
                case LayoutControlType.DeliveryDestination:
                    return !ParentContent.IsDeliveryDestinationVisible; 
                case LayoutControlType.CategoryCode:
                    return !ParentContent.IsCategoryCodeVisible; 
                case LayoutControlType.FormDivision:
                    return !ParentContent.IsFormDivisionVisible; 
                case LayoutControlType.OwnCompayCode:
                    return !ParentContent.IsOwnCompayCodeVisible; 
                case LayoutControlType.BusinessName:
                    return !ParentContent.IsBusinessNameVisible; 
                case LayoutControlType.OwnZip:
                    return !ParentContent.IsOwnZipVisible; 
                case LayoutControlType.OwnAddress1:
                    return !ParentContent.IsOwnAddress1Visible; 
                case LayoutControlType.OwnAddress2:
                    return !ParentContent.IsOwnAddress2Visible; 
                case LayoutControlType.OwnTel:
                    return !ParentContent.IsOwnTelVisible; 
                case LayoutControlType.OwnFax:
                    return !ParentContent.IsOwnFaxVisible; 
                case LayoutControlType.SalesPerson:
                    return !ParentContent.IsSalesPersonVisible; 
                case LayoutControlType.OwnMailAddress:
                    return !ParentContent.IsOwnMailAddressVisible; 
                case LayoutControlType.OwnHomepage:
                    return !ParentContent.IsOwnHomepageVisible; 
                case LayoutControlType.CustomerCorporateCode:
                    return !ParentContent.IsCustomerCorporateCodeVisible; 
                case LayoutControlType.CustomerCode:
                    return !ParentContent.IsCustomerCodeVisible; 
                case LayoutControlType.CustomerName:
                    return !ParentContent.IsCustomerNameVisible; 
                case LayoutControlType.CustomerZip:
                    return !ParentContent.IsCustomerZipVisible; 
                case LayoutControlType.CustomerAddress1:
                    return !ParentContent.IsCustomerAddress1Visible; 
                case LayoutControlType.CustomerAddress2:
                    return !ParentContent.IsCustomerAddress2Visible; 
                case LayoutControlType.CustomerTel:
                    return !ParentContent.IsCustomerTelVisible; 
                case LayoutControlType.CustomerTelForYamato:
                    return !ParentContent.IsCustomerTelForYamatoVisible; 
                case LayoutControlType.CustomerFax:
                    return !ParentContent.IsCustomerFaxVisible; 
                case LayoutControlType.CustomerDepartment:
                    return !ParentContent.IsCustomerDepartmentVisible; 
                case LayoutControlType.CustomerPosition:
                    return !ParentContent.IsCustomerPositionVisible; 
                case LayoutControlType.CustomerContactPerson:
                    return !ParentContent.IsCustomerContactPersonVisible; 
                case LayoutControlType.CustomerTitle:
                    return !ParentContent.IsCustomerTitleVisible; 
                case LayoutControlType.BillingCustomerCode:
                    return !ParentContent.IsBillingCustomerCodeVisible; 
                case LayoutControlType.BillingCustomerName:
                    return !ParentContent.IsBillingCustomerNameVisible; 
                case LayoutControlType.CustomerZip1:
                    return !ParentContent.IsCustomerZip1Visible; 
                case LayoutControlType.CustomerZip2:
                    return !ParentContent.IsCustomerZip2Visible; 
                case LayoutControlType.CustomerZip3:
                    return !ParentContent.IsCustomerZip3Visible; 
                case LayoutControlType.CustomerZip4:
                    return !ParentContent.IsCustomerZip4Visible; 
                case LayoutControlType.CustomerZip5:
                    return !ParentContent.IsCustomerZip5Visible; 
                case LayoutControlType.CustomerZip6:
                    return !ParentContent.IsCustomerZip6Visible; 
                case LayoutControlType.CustomerZip7:
                    return !ParentContent.IsCustomerZip7Visible; 
                case LayoutControlType.DeliveryCustomerCode:
                    return !ParentContent.IsDeliveryCustomerCodeVisible; 
                case LayoutControlType.DeliveryCustomerZip:
                    return !ParentContent.IsDeliveryCustomerZipVisible; 
                case LayoutControlType.DeliveryCustomerAddress1:
                    return !ParentContent.IsDeliveryCustomerAddress1Visible; 
                case LayoutControlType.DeliveryCustomerAddress2:
                    return !ParentContent.IsDeliveryCustomerAddress2Visible; 
                case LayoutControlType.DeliveryCustomerName:
                    return !ParentContent.IsDeliveryCustomerNameVisible; 
                case LayoutControlType.DeliveryCustomerContactPerson:
                    return !ParentContent.IsDeliveryCustomerContactPersonVisible; 
                case LayoutControlType.DeliveryCustomerTel:
                    return !ParentContent.IsDeliveryCustomerTelVisible; 
                case LayoutControlType.DeliveryCustomerFax:
                    return !ParentContent.IsDeliveryCustomerFaxVisible; 
                case LayoutControlType.DetailFormNo:
                    return !ParentContent.IsDetailFormNoVisible; 
                case LayoutControlType.ProductCode:
                    return !ParentContent.IsProductCodeVisible; 
                case LayoutControlType.ProductName:
                    return !ParentContent.IsProductNameVisible; 
                case LayoutControlType.Unit:
                    return !ParentContent.IsUnitVisible; 
                case LayoutControlType.DetailTaxClass:
                    return !ParentContent.IsDetailTaxClassVisible; 
                case LayoutControlType.DetailTaxClassSimbol:
                    return !ParentContent.IsDetailTaxClassSimbolVisible; 
                case LayoutControlType.DetailModelNumber:
                    return !ParentContent.IsDetailModelNumberVisible; 
                case LayoutControlType.DetailColor:
                    return !ParentContent.IsDetailColorVisible; 
                case LayoutControlType.DetailSize:
                    return !ParentContent.IsDetailSizeVisible; 
                case LayoutControlType.Note:
                    return !ParentContent.IsNoteVisible; 
                case LayoutControlType.DetailSubject:
                    return !ParentContent.IsDetailSubjectVisible; 
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    return !ParentContent.IsDetailCategoryOnlyReturnedOrDiscountVisible; 
                case LayoutControlType.PageNum:
                    return !ParentContent.IsPageNumVisible; 
                case LayoutControlType.TotalTitleByTax1:
                    return !ParentContent.IsTotalTitleByTax1Visible; 
                case LayoutControlType.TotalTitleByTax2:
                    return !ParentContent.IsTotalTitleByTax2Visible; 
                case LayoutControlType.ConsumptionTaxTitle1:
                    return !ParentContent.IsConsumptionTaxTitle1Visible; 
                case LayoutControlType.ConsumptionTaxTitle2:
                    return !ParentContent.IsConsumptionTaxTitle2Visible;

                // A control type missing from this list throws NotSupportedException, which passes
                // out through UpdateDisplayString to whichever setter or handler called it.
                default:
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// データの値が変更された時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void DataValueChanged(object sender, ValueChangedEventArgs<string> e)
        {
            // The event arguments are not used; the text is rebuilt from the current Data.Value,
            // prefix and suffix.
            UpdateDisplayString();
        }

        #endregion
    }
}
