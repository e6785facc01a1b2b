/*
 * Keeps the form editor's bound values in step with user edits and with the form model being
 * loaded. It recalculates totals when the tax or withholding settings change, fills an address
 * from a postal code on the UI thread, and copies a chosen customer's data into the customer
 * fields. It also refreshes the left-aligned panel text when a control's visibility flag changes.
 * The shared IsLoading flag ties the handlers together: code that writes many values at once sets
 * it, and every change handler here except OnCustomerInputSupportedChanged returns at once while
 * it is true, so loading or recalculating never starts another recalculation or lookup.
 * OnModelChanged holds IsLoading for the whole load and refreshes the display text once at the
 * end.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using TaxCountingType = Obtato.Elvevio.Domain.Model.TaxCounting;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// 伝票エディタの伝票ビューモデルです。
    /// </summary>
    public partial class FormViewModel : MainContentViewModel
    {
        #region Properties

        /// <summary>
        /// 見積書の有効期限を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> QuoteExpirationDate => _quoteExpirationDate;

        /// <summary>
        /// 税計算の処理区分を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<TaxCounting> TaxCounting => _taxCounting;

        /// <summary>
        /// 源泉徴収税額の計算方法を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<GensenZeigakuType> GensenZeigakuType => _gensenZeigakuType;

        /// <summary>
        /// 営業担当者の印影リストを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<ObservableCollection<SalesPersonSealViewModel>> SealList => _sealList;

        /// <summary>
        /// オプショナル テキストボックスの文字列リストを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<ValueWrapper<string>> OptionalStrings => _optionalStrings;

        /// <summary>
        /// オプショナル テキストボックスの数値リストを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<ValueWrapper<decimal?>> OptionalNumbers => _optionalNumbers;

        /// <summary>
        /// オプショナル テキストボックスの日付リストを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<ValueWrapper<DateTime?>> OptionalDates => _optionalDates;

        /// <summary>
        /// Title を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> Title => _title;

        /// <summary>
        /// FormNoStart を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> FormNoStart => _formNoStart;

        /// <summary>
        /// FormNoEnd を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> FormNoEnd => _formNoEnd;

        /// <summary>
        /// DeliveryDestination を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryDestination => _deliveryDestination;

        /// <summary>
        /// CategoryCode を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CategoryCode => _categoryCode;

        /// <summary>
        /// FormDivision を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> FormDivision => _formDivision;

        /// <summary>
        /// OwnCompayCode を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> OwnCompayCode => _ownCompayCode;

        /// <summary>
        /// OwnMailAddress を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> OwnMailAddress => _ownMailAddress;

        /// <summary>
        /// OwnHomepage を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> OwnHomepage => _ownHomepage;

        /// <summary>
        /// CustomerCorporateCode を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerCorporateCode => _customerCorporateCode;

        /// <summary>
        /// BillingCustomerCode を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> BillingCustomerCode => _billingCustomerCode;

        /// <summary>
        /// BillingCustomerName を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> BillingCustomerName => _billingCustomerName;

        /// <summary>
        /// CustomerZip1 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip1 => _customerZip1;

        /// <summary>
        /// CustomerZip2 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip2 => _customerZip2;

        /// <summary>
        /// CustomerZip3 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip3 => _customerZip3;

        /// <summary>
        /// CustomerZip4 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip4 => _customerZip4;

        /// <summary>
        /// CustomerZip5 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip5 => _customerZip5;

        /// <summary>
        /// CustomerZip6 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip6 => _customerZip6;

        /// <summary>
        /// CustomerZip7 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerZip7 => _customerZip7;

        /// <summary>
        /// CustomerTelForYamato を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> CustomerTelForYamato => _customerTelForYamato;

        /// <summary>
        /// DeliveryCustomerCode を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerCode => _deliveryCustomerCode;

        /// <summary>
        /// DeliveryCustomerZip を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerZip => _deliveryCustomerZip;

        /// <summary>
        /// DeliveryCustomerAddress1 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerAddress1 => _deliveryCustomerAddress1;

        /// <summary>
        /// DeliveryCustomerAddress2 を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerAddress2 => _deliveryCustomerAddress2;

        /// <summary>
        /// DeliveryCustomerName を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerName => _deliveryCustomerName;

        /// <summary>
        /// DeliveryCustomerContactPerson を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerContactPerson => _deliveryCustomerContactPerson;

        /// <summary>
        /// DeliveryCustomerTel を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerTel => _deliveryCustomerTel;

        /// <summary>
        /// DeliveryCustomerFax を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DeliveryCustomerFax => _deliveryCustomerFax;

        /// <summary>
        /// PayDate を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<DateTime?> PayDate => _payDate;

        /// <summary>
        /// DeliveryDueDate を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<DateTime?> DeliveryDueDate => _deliveryDueDate;

        /// <summary>
        /// CutoffDate を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<DateTime?> CutoffDate => _cutoffDate;

        /// <summary>
        /// IssueDate を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<DateTime?> IssueDate => _issueDate;

        /// <summary>
        /// DetailCategoryOnlyReturnedOrDiscount を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> DetailCategoryOnlyReturnedOrDiscount => _detailCategoryOnlyReturnedOrDiscount;

        /// <summary>
        /// ページ番号を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> PageNum => _pageNum;

        /// <summary>
        /// 10%の項目の合計見出しを表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> TotalTitleByTax1 => _totalTitleByTax1;

        /// <summary>
        /// 8%の項目の合計見出しを表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> TotalTitleByTax2 => _totalTitleByTax2;

        /// <summary>
        /// 10%の消費税見出しを表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> ConsumptionTaxTitle1 => _consumptionTaxTitle1;

        /// <summary>
        /// 8%の消費税見出しを表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        public ValueWrapper<string> ConsumptionTaxTitle2 => _consumptionTaxTitle2;

        /// <summary>
        /// 10%の項目の合計金額を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> TotalAmountByTax1 => _totalAmountByTax1;

        /// <summary>
        /// 8%の項目の合計金額を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> TotalAmountByTax2 => _totalAmountByTax2;

        /// <summary>
        /// 10%の消費税額を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> ConsumptionTax1 => _consumptionTax1;

        /// <summary>
        /// 8%の消費税額を表す ValueWrapper オブジェクトを取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> ConsumptionTax2 => _consumptionTax2;

        /// <summary>
        /// 顧客情報を表す Model オブジェクトを取得または設定します。
        /// </summary>
        public Customer CustomerInputSupported
        {
            get
            {
                // Plain read; the value comes only from the setter below.
                return _customerInputSupported;
            }

            set
            {
                // The field is stored before OnCustomerInputSupportedChanged runs, because that
                // method reads the new customer back through the property getter.
                _customerInputSupported = value;
                // There is no equality check, so assigning the same customer again copies all its
                // fields again and replaces any edits made to those fields since.
                OnCustomerInputSupportedChanged();
                // Listeners are told about the change only after every customer field has been
                // copied, so they see a complete set of values.
                NotifyPropertyChanged(_customerInputSupportedChangeArgs);
            }
        }

        /// <summary>
        /// 伝票保存ボタンがフォーカスしているかどうかを表すプロパティを取得または設定します。
        /// </summary>
        public bool IsSaveFormButtonFocus
        {
            get
            {
                return _isSaveFormButtonFocus;
            }

            set
            {
                // Returning early on an unchanged value keeps repeated focus reports from raising
                // needless PropertyChanged events.
                if (IsSaveFormButtonFocus == value)
                {
                    return;
                }

                // The backing field must be written before the notification so bound readers see
                // the new focus state.
                _isSaveFormButtonFocus = value;
                NotifyPropertyChanged(_isSaveFormButtonFocusChangeArgs);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// コマンドマネージャーを開始します。
        /// </summary>
        public void BeginCommandManager()
        {
            // Begin is called only while the manager reports it has not started, so calling this
            // method more than once starts the manager only once.
            if (!IManager.IsBegin)
            {
                IManager.Begin();
            }
        }

        /// <summary>
        /// ViewModel を閉じます。
        /// </summary>
        /// <returns>常に true</returns>
        public override bool Close()
        {
            // Closing is never refused, and nothing is released here; the override only supplies
            // the answer.
            return true;
        }

        /// <summary>
        /// 合計金額を計算します。
        /// </summary>
        public bool CalculateTotalPrice()
        {
            // The four values below are out parameters set by whichever calculation branch runs,
            // so each of them is assigned on every path that reaches the writes further down.
            decimal? toValue;
            decimal? consumptionTax;
            decimal? totalWithoutTax;
            decimal? gensenZeigaku;
            // Only the Detailed/Total branch sets thisBuy, so for all other form types ThisBuy is
            // written back as null.
            decimal? thisBuy = null;
            // Detailed and Total form types skip both the tax-counting branch and the withholding
            // subtraction; their helper returns the withholding amount itself.
            if (Layout.FormType == FormType.Detailed || Layout.FormType == FormType.Total)
            {
                // 詳細フォームは項目のみで計算する必要がないので、別処理で対応する
                CalculateDetailedFormTotalPrice(out toValue, out consumptionTax, out totalWithoutTax, out gensenZeigaku, out thisBuy);
            }
            else
            {
                // Each tax-counting mode has its own helper; all three fill the same total, tax
                // and total-without-tax outputs.
                if (TaxCounting.Value == TaxCountingType.Included)
                {
                    // 内税計算
                    // 税込金額合計から消費税を求める
                    CalculateTaxIncludedTotalPrice(out toValue, out consumptionTax, out totalWithoutTax);
                }
                else if (TaxCounting.Value == TaxCountingType.Excluded)
                {
                    // 外税計算
                    CalculateTaxExcludedTotalPrice(out toValue, out consumptionTax, out totalWithoutTax);
                }
                else if (TaxCounting.Value == TaxCountingType.ExcludedDetailed)
                {
                    // 外税明細計算
                    CalculateTaxExcludedDetailedTotalPrice(out toValue, out consumptionTax, out totalWithoutTax);
                }
                else
                {
                    // Any TaxCounting value other than the three handled throws, so a new mode
                    // must get its own branch here before it can be selected.
                    throw new NotSupportedException();
                }

                // The withholding base is the pre-tax total only when both the total-without-tax
                // and the consumption-tax controls are visible, and the tax-inclusive total
                // otherwise. Example: Excluded mode with 10000 pre-tax and 1000 tax gives
                // totalWithoutTax 10000 and toValue 11000; with both controls visible, 10000 is
                // passed. A null result becomes zero, so no withholding leaves the total as it is.
                gensenZeigaku = GetGensenZeigaku(IsTotalWithoutTaxControlVisible() && IsConsumptionTaxControlVisible() ? totalWithoutTax : toValue) ?? decimal.Zero;

                // ExcludedDetailed keeps the total as calculated, while the other modes deduct
                // withholding. Example: toValue 11000 with withholding 1021 gives a total of 9979.
                // A null toValue stays null after the subtraction.
                toValue = TaxCounting.Value == TaxCountingType.ExcludedDetailed ? toValue : toValue - gensenZeigaku;
            }

            // The bound values are written only after every calculation has finished, so
            // UpdateSumDataRow and SetCarryOverAndThisTotal run against a complete set of new
            // totals.
            ThisBuy.Value = thisBuy;

            Total.Value = toValue;

            ConsumptionTax.Value = consumptionTax;

            TotalWithoutTax.Value = totalWithoutTax;

            // Writing GensenZeigaku here is why callers set IsLoading first: its change handler
            // would otherwise start another recalculation.
            GensenZeigaku.Value = gensenZeigaku;

            // 合計行データ行を更新する
            UpdateSumDataRow();

            // お預かり金額を更新します
            PaidMoney.Value = FormItems
                .Where(r => r.ItemType == ItemType.Paid)
                .Sum(r => r.Price);

            // This runs after Total, ThisBuy and PaidMoney have been assigned; OnPrevTotalChanged
            // calls it alone when only the previous total changes.
            SetCarryOverAndThisTotal();
            // Every path that completes returns true; the only other outcome is the
            // NotSupportedException above.
            return true;
        }

        /// <summary>
        /// Model が変更されたときに呼ばれます。
        /// </summary>
        protected override void OnModelChanged()
        {
            // The base handler runs first, even when the new model is not a form.
            base.OnModelChanged();

            // Model に値がない場合は終了します
            if (!(Model is Domain.Model.IForm form))
            {
                // A null model or one that is not an IForm leaves this view model as it is, and
                // IsLoading is never raised.
                return;
            }

            // IsLoading stays true through the whole load, so the zip, tax and visibility handlers
            // ignore the values being set.
            IsLoading = true;

            // The form's values must be in place before the change events are attached; otherwise
            // loading them would fire those events.
            LoadFormModel(form);

            // モデルのロード完了後にプロパティ変更イベントを設定します。
            SetPropertyChangedEvents();

            // The layout format is read from the model's layout before the Layout property is
            // replaced with it.
            LoadLayoutFormat(form.Layout);
            Layout = form.Layout;

            // データ値によっては表示文字列への処理の振る舞いを変える必要があるので、読み込み終了後に呼び出します
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();

            // Clearing IsLoading last means the display-text update above is the only refresh this
            // load performs.
            IsLoading = false;
        }

        /// <summary>
        /// Layout が変更されたときに呼ばれます。
        /// </summary>
        protected override void OnLayoutChanged()
        {
            // The base layout handling runs before the pages are rebuilt.
            base.OnLayoutChanged();

            // Layout を更新した後は、現在のページを未設定にします
            CurrentPage = null;

            // Pages are rebuilt from the new layout after CurrentPage has been cleared.
            LoadFormPages(Layout);

            // Only child controls of type SalesPersonSealsViewModel are visited; other child
            // controls are ignored.
            var children = GetChildControls().OfType<SalesPersonSealsViewModel>();
            if (children != null)
            {
                foreach (var salesSeal in children)
                {
                    // A seals view model with no seal collection is skipped rather than walked.
                    if (salesSeal.Seals != null)
                    {
                        foreach (var seal in salesSeal.Seals)
                        {
                            // Each seal is pointed back at the seals view model that holds it, so
                            // seals created for the new layout know their container.
                            seal.Parent = salesSeal;
                        }
                    }
                }
            }

            // データ値によっては表示文字列への処理の振る舞いを変える必要があるので、読み込み終了後に呼び出します
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// FormNo が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnFormNoChanged(object sender, ValueChangedEventArgs<string> e)
        {
        }

        /// <summary>
        /// 自社郵便番号が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnOwnZipChanged(object sender, ValueChangedEventArgs<string> e)
        {
            // During a load the zip is set together with the saved address, so no lookup is
            // wanted.
            if (IsLoading)
            {
                return;
            }

            // 自社住所欄がなければ何もしない
            if (CurrentPage.GetControlsAllWithRecursive().Any(c => c.LayoutControlType == LayoutControlType.OwnAddress1) == false)
            {
                // The search covers controls nested at any depth on the current page, not only its
                // top-level controls.
                return;
            }

            // 新旧が同じ場合は何もしない
            if (e.NewValue == e.OldValue)
            {
                // This is an ordinal string comparison, so changing null to an empty string still
                // counts as a change and goes on to the lookup.
                return;
            }

            // 現在のフォーカスを保持
            IInputElement backElement = Keyboard.FocusedElement;

            // UIスレッドに処理をキューイングする
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // OwnZip.Value and OwnAddress1.Value are read when the queued action runs, not
                // taken from the event arguments, so they reflect any change made before the
                // dispatcher gets to it.
                var address = GetNewAddressFromZip(OwnZip.Value, OwnAddress1.Value);
                // The address is replaced only when a lookup result exists and the current address
                // does not already begin with it. This keeps street details the user typed after
                // the looked-up prefix. A null OwnAddress1.Value counts as empty.
                if (!string.IsNullOrEmpty(address) && !(OwnAddress1.Value ?? string.Empty).StartsWith(address))
                {
                    // Writing the address while IsLoading is false is an ordinary edit, so
                    // handlers attached to the address field react to it.
                    OwnAddress1.Value = address;
                }

                // フォーカスを戻す
                backElement.Focus();
            }));
        }

        /// <summary>
        /// 得意先郵便番号が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnCustomerZipChanged(object sender, ValueChangedEventArgs<string> e)
        {
            // Skips the lookup while loading, and also while OnCustomerInputSupportedChanged
            // copies a customer, so a stored address is not replaced by a zip lookup.
            if (IsLoading)
            {
                return;
            }

            // 得意先住所欄がなければ何もしない
            if (CurrentPage.GetControlsAllWithRecursive().Any(c => c.LayoutControlType == LayoutControlType.CustomerAddress1) == false)
            {
                // The lookup is needed only if the current page shows a customer address line;
                // otherwise the zip is just stored.
                return;
            }

            // 新旧が同じ場合は何もしない
            if (e.NewValue == e.OldValue)
            {
                // Re-entering the same postal code does not look the address up again.
                return;
            }

            // 現在のフォーカスを保持
            IInputElement backElement = Keyboard.FocusedElement;

            // UIスレッドに処理をキューイングする
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Works like the own-address handler but reads the customer zip and address
                // fields; the values are taken when the queued action runs.
                var address = GetNewAddressFromZip(CustomerZip.Value, CustomerAddress1.Value);
                // The address is replaced only when a lookup result exists and the current address
                // does not already begin with it. This leaves addresses that were already
                // completed untouched. A null CustomerAddress1.Value counts as empty.
                if (!string.IsNullOrEmpty(address) && !(CustomerAddress1.Value ?? string.Empty).StartsWith(address))
                {
                    // Focus is returned to the element captured before queueing, because setting
                    // the address from the queued action can move keyboard focus.
                    CustomerAddress1.Value = address;
                }

                // フォーカスを戻す
                backElement.Focus();
            }));
        }

        /// <summary>
        /// 源泉徴収額区分が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnGensenZeigakuTypeChanged(object sender, ValueChangedEventArgs<GensenZeigakuType> e)
        {
            // A withholding type set during loading or a recalculation must not start another
            // recalculation.
            if (IsLoading)
            {
                return;
            }

            // Holding IsLoading during the recalculation stops the writes inside
            // CalculateTotalPrice, including GensenZeigaku.Value, from calling this handler or the
            // other guarded handlers again.
            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
        }

        /// <summary>
        /// 源泉徴収額が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnGensenZeigakuChanged(object sender, ValueChangedEventArgs<decimal?> e)
        {
            // This guard is what keeps CalculateTotalPrice's own write to GensenZeigaku from
            // calling it again.
            if (IsLoading)
            {
                return;
            }

            // An edited withholding amount leads to a full recalculation, the same as a change of
            // withholding type.
            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
        }

        /// <summary>
        /// 税計算の処理区分が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnTaxCountingChanged(object sender, ValueChangedEventArgs<TaxCounting> e)
        {
            // Changes made while loading are ignored here; the tab state is left as the load sets
            // it.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;
            CalculateTotalPrice();
            // The format tab state is updated after the totals, while IsLoading is still true, so
            // any value changes it makes also skip the guarded handlers.
            UpdateFormatTabState();
            IsLoading = false;
        }

        /// <summary>
        /// 前回合計が変更されたときに呼ばれます。
        /// </summary>
        private void OnPrevTotalChanged(object sender, ValueChangedEventArgs<decimal?> e)
        {
            // A previous-total change needs only the carry-over figures, so the full
            // CalculateTotalPrice is not run.
            if (IsLoading)
            {
                return;
            }

            // The guard is raised around the carry-over update so values written there do not call
            // the guarded handlers again.
            IsLoading = true;
            SetCarryOverAndThisTotal();
            IsLoading = false;
        }

        /// <summary>
        /// 顧客情報が変更されたときに呼ばれます。
        /// </summary>
        protected virtual void OnCustomerInputSupportedChanged()
        {
            // IsLoading is raised so the CustomerZip write below does not start a zip lookup that
            // could replace the copied address. It is cleared at the end without checking whether
            // it was already set.
            IsLoading = true;

            // CustomerInputSupported must be non-null here; the setter calls this method for every
            // value it receives.
            CustomerCode.Value = CustomerInputSupported.CustomerCode;
            CustomerName.Value = CustomerInputSupported.CustomerName;

            // The zip is copied before the address lines; with IsLoading true the order does not
            // trigger a lookup, and the customer's own address is kept.
            CustomerZip.Value = CustomerInputSupported.Zip;
            CustomerAddress1.Value = CustomerInputSupported.Address1;
            CustomerAddress2.Value = CustomerInputSupported.Address2;

            CustomerTel.Value = CustomerInputSupported.Tel;
            CustomerFax.Value = CustomerInputSupported.Fax;

            CustomerDepartment.Value = CustomerInputSupported.Department;
            CustomerPosition.Value = CustomerInputSupported.Position;
            CustomerContactPerson.Value = CustomerInputSupported.ContactPerson;
            CustomerTitle.Value = CustomerInputSupported.Title;
            // Only customer fields are copied; totals are not recalculated after a customer
            // change.
            IsLoading = false;
        }

        #endregion

        /// <summary>
        /// Each visibility override below follows the same order: base handling first, then an
        /// early return while IsLoading is true, then a refresh of the left-aligned panel text.
        /// While loading they skip the refresh because OnModelChanged refreshes once after the
        /// load.
        /// </summary>
        protected override void OnIsTitleVisibleChanged()
        {
            base.OnIsTitleVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// The date line's visibility can change how neighbouring text in the left-aligned panel is
        /// drawn, so the text is refreshed after the base handling.
        /// </summary>
        protected override void OnIsFormDateVisibleChanged()
        {
            base.OnIsFormDateVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCutoffDateVisibleChanged()
        {
            base.OnIsCutoffDateVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsIssueDateVisibleChanged()
        {
            base.OnIsIssueDateVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsDeliveryDueDateVisibleChanged()
        {
            base.OnIsDeliveryDueDateVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsFormNoVisibleChanged()
        {
            base.OnIsFormNoVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// The start and end number fields each have their own override; changing one of them
        /// triggers a single refresh of the panel text.
        /// </summary>
        protected override void OnIsFormNoStartVisibleChanged()
        {
            base.OnIsFormNoStartVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// The guard is the same as in the other overrides: a layout load that changes this flag
        /// waits for the one refresh at the end of OnModelChanged.
        /// </summary>
        protected override void OnIsFormNoEndVisibleChanged()
        {
            base.OnIsFormNoEndVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsAbstractVisibleChanged()
        {
            base.OnIsAbstractVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// The quote-related fields in the next few overrides have no extra logic; only the base
        /// call differs.
        /// </summary>
        protected override void OnIsQuoteSubjectVisibleChanged()
        {
            base.OnIsQuoteSubjectVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsQuoteDeliveryDueDateVisibleChanged()
        {
            base.OnIsQuoteDeliveryDueDateVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsQuoteDeliveryPlaceVisibleChanged()
        {
            base.OnIsQuoteDeliveryPlaceVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsQuoteDealProcessVisibleChanged()
        {
            base.OnIsQuoteDealProcessVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsQuoteExpirationDateVisibleChanged()
        {
            base.OnIsQuoteExpirationDateVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsDeliveryDestinationVisibleChanged()
        {
            base.OnIsDeliveryDestinationVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCategoryCodeVisibleChanged()
        {
            base.OnIsCategoryCodeVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsFormDivisionVisibleChanged()
        {
            base.OnIsFormDivisionVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsOwnCompayCodeVisibleChanged()
        {
            base.OnIsOwnCompayCodeVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsBusinessNameVisibleChanged()
        {
            base.OnIsBusinessNameVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// This reacts only to the visibility of the own-zip field; postal code values are handled
        /// by OnOwnZipChanged.
        /// </summary>
        protected override void OnIsOwnZipVisibleChanged()
        {
            base.OnIsOwnZipVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// When the own address line is hidden, OnOwnZipChanged finds no such control on the page
        /// and skips the address lookup, so this flag affects both drawing and lookup.
        /// </summary>
        protected override void OnIsOwnAddress1VisibleChanged()
        {
            base.OnIsOwnAddress1VisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsOwnAddress2VisibleChanged()
        {
            base.OnIsOwnAddress2VisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsOwnTelVisibleChanged()
        {
            base.OnIsOwnTelVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsOwnFaxVisibleChanged()
        {
            base.OnIsOwnFaxVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsSalesPersonVisibleChanged()
        {
            base.OnIsSalesPersonVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsOwnMailAddressVisibleChanged()
        {
            base.OnIsOwnMailAddressVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsOwnHomepageVisibleChanged()
        {
            base.OnIsOwnHomepageVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerCorporateCodeVisibleChanged()
        {
            base.OnIsCustomerCorporateCodeVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerCodeVisibleChanged()
        {
            base.OnIsCustomerCodeVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerNameVisibleChanged()
        {
            base.OnIsCustomerNameVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// When the customer address line is hidden, zip changes no longer fill the address,
        /// because OnCustomerZipChanged checks the page for that control.
        /// </summary>
        protected override void OnIsCustomerZipVisibleChanged()
        {
            base.OnIsCustomerZipVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// The display text is refreshed whenever this flag changes outside loading, including when
        /// the line is shown again.
        /// </summary>
        protected override void OnIsCustomerAddress1VisibleChanged()
        {
            base.OnIsCustomerAddress1VisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerAddress2VisibleChanged()
        {
            base.OnIsCustomerAddress2VisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerTelVisibleChanged()
        {
            base.OnIsCustomerTelVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// A visibility override added for another control should keep the same base-call,
        /// IsLoading-check and refresh order as the ones above.
        /// </summary>
        protected override void OnIsCustomerTelForYamatoVisibleChanged()
        {
            base.OnIsCustomerTelForYamatoVisibleChanged();

            // 初期化時には実施しない
            if (IsLoading)
            {
                return;
            }

            // 文字列の描画方法が変更されているかもしれないので調整して下さい
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }
    }
}
