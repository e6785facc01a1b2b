/*
 * Reacts to changes in the form editor's visibility flags and loads a form, its item rows and its
 * pages into the view model. Each visibility override runs the base hook first and then, unless
 * IsLoading is set, rebuilds the display strings of the controls in the left-aligned panel.
 * LoadFormModel copies an IForm's values into the view model's value holders; for a
 * FormHanbaiClassic it also copies that type's own fields and passes its items to LoadFormItems,
 * which rebuilds FormItems. SetPropertyChangedEvents subscribes change handlers to seven of those
 * holders. LoadFormPages reuses or creates the page collection for a layout, keyed by layout ID,
 * and then sets Pages and CurrentPage.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Unity;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Core;
using Obtato.Elvevio.Presentation.Core.AttachedBehaviours.Commands;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using static Obtato.Elvevio.Presentation.Properties.Resources;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    public partial class FormViewModel : MainContentViewModel

    {

        #region プロパティ変更時

        /// <summary>
        /// Every override in this region has the same shape: base hook, then the IsLoading guard,
        /// then one panel refresh. A new visibility flag that should affect the left-aligned
        /// panel's strings needs an override of the same form.
        /// </summary>
        protected override void OnIsCustomerFaxVisibleChanged()
        {
            // The base hook runs before the IsLoading guard, so whatever it does also happens
            // while a form is loading.
            base.OnIsCustomerFaxVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // Runs only outside loading. While IsLoading is true, a flag change stops after the
            // base hook and leaves the panel's display strings as they were.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerDepartmentVisibleChanged()
        {
            // Same order as the customer FAX override: base first, then the guard, so the base
            // class handles the change in every case.
            base.OnIsCustomerDepartmentVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // A full panel rebuild, not just the department control, so a change to one flag can
            // update the text of any control in the panel.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerPositionVisibleChanged()
        {
            base.OnIsCustomerPositionVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerContactPersonVisibleChanged()
        {
            base.OnIsCustomerContactPersonVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        protected override void OnIsCustomerTitleVisibleChanged()
        {
            base.OnIsCustomerTitleVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 請求先表示
        /// </summary>
        protected override void OnIsBillingCustomerCodeVisibleChanged()
        {
            // The billing-customer flags follow the same base-then-guard order as the customer
            // flags above.
            base.OnIsBillingCustomerCodeVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // With IsLoading false, hiding or showing the billing code triggers the same full
            // panel rebuild as every other flag in this region.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 請求先名称表示
        /// </summary>
        protected override void OnIsBillingCustomerNameVisibleChanged()
        {
            base.OnIsBillingCustomerNameVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 郵便番号上3桁表示
        /// </summary>
        protected override void OnIsCustomerZip1VisibleChanged()
        {
            // The seven CustomerZip flags each have their own override, so toggling several of
            // them runs the base hook and the panel rebuild once per flag.
            base.OnIsCustomerZip1VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // For example, turning off Zip1 and then Zip2 outside loading rebuilds the panel
            // twice, once after each change.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 郵便番号下4桁表示
        /// </summary>
        protected override void OnIsCustomerZip2VisibleChanged()
        {
            base.OnIsCustomerZip2VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 郵便番号「〒」表示
        /// </summary>
        protected override void OnIsCustomerZip3VisibleChanged()
        {
            base.OnIsCustomerZip3VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// "-"ラベル 1 (変位、■) 郵便番号左側 表示
        /// </summary>
        protected override void OnIsCustomerZip4VisibleChanged()
        {
            base.OnIsCustomerZip4VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// "-"ラベル 2 (変位、■) 郵便番号右側 表示
        /// </summary>
        protected override void OnIsCustomerZip5VisibleChanged()
        {
            base.OnIsCustomerZip5VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 住所１のラベル2 (変位) 表示
        /// (郵便番号3桁と同じスペースに存在)
        /// </summary>
        protected override void OnIsCustomerZip6VisibleChanged()
        {
            // Zip6 and Zip7 are plain visibility flags and follow the same base-then-guard pattern
            // as Zip1 to Zip5.
            base.OnIsCustomerZip6VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 住所２のラベル2 (変位) 表示
        /// (郵便番号4桁と同じスペースに存在)
        /// </summary>
        protected override void OnIsCustomerZip7VisibleChanged()
        {
            base.OnIsCustomerZip7VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先コード 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerCodeVisibleChanged()
        {
            // The delivery-customer overrides repeat the pattern for the delivery block's code,
            // zip, addresses, name, contact person, TEL and FAX flags.
            base.OnIsDeliveryCustomerCodeVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // No flag-specific work is done here; only the shared panel rebuild runs.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先郵便番号 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerZipVisibleChanged()
        {
            base.OnIsDeliveryCustomerZipVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先住所1 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerAddress1VisibleChanged()
        {
            base.OnIsDeliveryCustomerAddress1VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先住所2 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerAddress2VisibleChanged()
        {
            base.OnIsDeliveryCustomerAddress2VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先名称 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerNameVisibleChanged()
        {
            base.OnIsDeliveryCustomerNameVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先ご担当者 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerContactPersonVisibleChanged()
        {
            base.OnIsDeliveryCustomerContactPersonVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先TEL 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerTelVisibleChanged()
        {
            base.OnIsDeliveryCustomerTelVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 納品先FAX 表示
        /// </summary>
        protected override void OnIsDeliveryCustomerFaxVisibleChanged()
        {
            base.OnIsDeliveryCustomerFaxVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 合計請求額 表示
        /// </summary>
        protected override void OnIsTotalVisibleChanged()
        {
            // The amount flags (total, tax, previous total, paid, carry-over, this purchase, this
            // total) all drive the same rebuild.
            base.OnIsTotalVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // Skipped during loading like the others, so amount flags set while a form is being
            // read do not refresh the panel.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 消費税額 表示
        /// </summary>
        protected override void OnIsConsumptionTaxVisibleChanged()
        {
            base.OnIsConsumptionTaxVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 税抜合計請求額 表示
        /// </summary>
        protected override void OnIsTotalWithoutTaxVisibleChanged()
        {
            base.OnIsTotalWithoutTaxVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 前回御請求額 表示
        /// </summary>
        protected override void OnIsPrevTotalVisibleChanged()
        {
            base.OnIsPrevTotalVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// お支払金額 表示
        /// </summary>
        protected override void OnIsPaidMoneyVisibleChanged()
        {
            base.OnIsPaidMoneyVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// お借越 表示
        /// </summary>
        protected override void OnIsCarryOverVisibleChanged()
        {
            base.OnIsCarryOverVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 今回ご利用額 表示
        /// </summary>
        protected override void OnIsThisBuyVisibleChanged()
        {
            base.OnIsThisBuyVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 今回御請求額 表示
        /// </summary>
        protected override void OnIsThisTotalVisibleChanged()
        {
            base.OnIsThisTotalVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 出荷日 表示
        /// </summary>
        protected override void OnIsDetailFormDateVisibleChanged()
        {
            // The detail-row flags below (date, number, product, unit, quantity, price, money, tax
            // class, case counts, model number, colour, size, note, subject) keep the same order.
            base.OnIsDetailFormDateVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // The detail flags refresh the same left-aligned panel as the header flags; no
            // separate refresh exists for detail controls.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 伝票番号 表示
        /// </summary>
        protected override void OnIsDetailFormNoVisibleChanged()
        {
            base.OnIsDetailFormNoVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// プロダクトコード(品代コード) 表示
        /// </summary>
        protected override void OnIsProductCodeVisibleChanged()
        {
            base.OnIsProductCodeVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// プロダクト名(品代名称) 表示
        /// </summary>
        protected override void OnIsProductNameVisibleChanged()
        {
            base.OnIsProductNameVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 単位 表示
        /// </summary>
        protected override void OnIsUnitVisibleChanged()
        {
            base.OnIsUnitVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 数量 表示
        /// </summary>
        protected override void OnIsQuantityVisibleChanged()
        {
            base.OnIsQuantityVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// @(単価ラベル/桁揃え用スペース) 表示
        /// </summary>
        protected override void OnIsEachVisibleChanged()
        {
            base.OnIsEachVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 単価(品代単価) 表示
        /// </summary>
        protected override void OnIsPriceVisibleChanged()
        {
            base.OnIsPriceVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 金額 表示
        /// </summary>
        protected override void OnIsDetailSaleMoneyVisibleChanged()
        {
            base.OnIsDetailSaleMoneyVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// お支払金額 表示
        /// </summary>
        protected override void OnIsDetailPaidMoneyVisibleChanged()
        {
            base.OnIsDetailPaidMoneyVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 課税文字 表示
        /// </summary>
        protected override void OnIsDetailTaxClassVisibleChanged()
        {
            base.OnIsDetailTaxClassVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 課税 表示
        /// </summary>
        protected override void OnIsDetailTaxClassSimbolVisibleChanged()
        {
            base.OnIsDetailTaxClassSimbolVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 口数ラベル 表示
        /// </summary>
        protected override void OnIsDetailNumberOfCaseVisibleChanged()
        {
            base.OnIsDetailNumberOfCaseVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// ケースラベル 表示
        /// </summary>
        protected override void OnIsDetailCaseVisibleChanged()
        {
            base.OnIsDetailCaseVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 行毎型番 表示
        /// </summary>
        protected override void OnIsDetailModelNumberVisibleChanged()
        {
            base.OnIsDetailModelNumberVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 行毎色 表示
        /// </summary>
        protected override void OnIsDetailColorVisibleChanged()
        {
            base.OnIsDetailColorVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 行毎寸法 表示
        /// </summary>
        protected override void OnIsDetailSizeVisibleChanged()
        {
            base.OnIsDetailSizeVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 行毎備考 表示
        /// </summary>
        protected override void OnIsNoteVisibleChanged()
        {
            base.OnIsNoteVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// テキスト 表示
        /// </summary>
        protected override void OnIsDetailSubjectVisibleChanged()
        {
            base.OnIsDetailSubjectVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        // 金額
        /// <summary>
        /// 合計請求額_税別 表示
        /// </summary>
        protected override void OnIsDetailTotalWithoutTaxVisibleChanged()
        {
            // The per-detail totals and tax flags are handled exactly like the header-level amount
            // flags above.
            base.OnIsDetailTotalWithoutTaxVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 課税仕入金額_消費税 表示
        /// </summary>
        protected override void OnIsDetailConsumptionTaxVisibleChanged()
        {
            base.OnIsDetailConsumptionTaxVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }


        /// <summary>
        /// 品代／乗率 表示
        /// </summary>
        protected override void OnIsDetailQuotePriceVisibleChanged()
        {
            base.OnIsDetailQuotePriceVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// ページ数ラベル１左側 表示
        /// </summary>
        protected override void OnIsPageIndexLabelVisibleChanged()
        {
            // The page index and page number flags also go through the panel rebuild, outside
            // loading only.
            base.OnIsPageIndexLabelVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 伝票区分が「返品・値引き」の表示
        /// </summary>
        protected override void OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged()
        {
            // This flag's change is handled like any other visibility flag: base hook, guard,
            // rebuild.
            base.OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// ページ数フィールド 表示
        /// </summary>
        protected override void OnIsPageNumVisibleChanged()
        {
            base.OnIsPageNumVisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 合計請求額ラベル1 表示
        /// </summary>
        protected override void OnIsTotalTitleByTax1VisibleChanged()
        {
            // The per-tax title, amount and consumption-tax flags, numbered 1 and 2, are handled
            // in separate but identical overrides.
            base.OnIsTotalTitleByTax1VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 合計請求額ラベル2 表示
        /// </summary>
        protected override void OnIsTotalTitleByTax2VisibleChanged()
        {
            base.OnIsTotalTitleByTax2VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 消費税ラベル1 表示
        /// </summary>
        protected override void OnIsConsumptionTaxTitle1VisibleChanged()
        {
            base.OnIsConsumptionTaxTitle1VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 消費税ラベル1_税込み 表示
        /// </summary>
        protected override void OnIsConsumptionTaxTitle2VisibleChanged()
        {
            base.OnIsConsumptionTaxTitle2VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 金額フィールド1 表示
        /// </summary>
        protected override void OnIsTotalAmountByTax1VisibleChanged()
        {
            base.OnIsTotalAmountByTax1VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 金額フィールド2 表示
        /// </summary>
        protected override void OnIsTotalAmountByTax2VisibleChanged()
        {
            base.OnIsTotalAmountByTax2VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 消費税フィールド1 表示
        /// </summary>
        protected override void OnIsConsumptionTax1VisibleChanged()
        {
            base.OnIsConsumptionTax1VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        /// <summary>
        /// 消費税フィールド2 表示
        /// </summary>
        protected override void OnIsConsumptionTax2VisibleChanged()
        {
            // Last flag of the region; adding a flag after it means adding another override with
            // the same three steps.
            base.OnIsConsumptionTax2VisibleChanged();

            // 初期化時は処理しない
            if (IsLoading) return;

            // As in every override above, this call is skipped while IsLoading is true.
            UpdateDisplayStringOfControlsWithinLeftAlignedPanel();
        }

        #endregion

        #region private func
        /// <summary>
        /// 初期化の為に、Formの内容を読込む
        /// </summary>
        /// <param name="form">Form</param>
        private void LoadFormModel(IForm form)
        {
            // 共通項目
            this.FormNo.Value = form.FormNo.ToString();
            // Apart from FormNo, which is converted with ToString, the common values are assigned
            // as they come, so each holder's type must match the IForm property it reads.
            this.FormDate.Value = form.FormDate;
            // Each assignment writes the holder's Value; any handler subscribed to that holder's
            // ValueChanged can run here, depending on when SetPropertyChangedEvents was called.
            this.Abstract.Value = form.Abstract;
            this.BusinessName.Value = form.BusinessName;
            this.OwnZip.Value = form.OwnZip;
            this.OwnAddress1.Value = form.OwnAddress1;
            this.OwnAddress2.Value = form.OwnAddress2;
            this.OwnTel.Value = form.OwnTel;
            this.OwnFax.Value = form.OwnFax;
            this.SalesPerson.Value = form.SalesPerson;

            // Customer fields come from IForm itself, so they are copied for every form type, not
            // only the one checked below.
            this.CustomerCode.Value = form.CustomerCode;
            // Names and addresses are copied without trimming or checks; a null on the model stays
            // null in the holder.
            this.CustomerName.Value = form.CustomerName;
            this.CustomerZip.Value = form.CustomerZip;
            this.CustomerAddress1.Value = form.CustomerAddress1;
            this.CustomerAddress2.Value = form.CustomerAddress2;
            this.CustomerTel.Value = form.CustomerTel;
            this.CustomerFax.Value = form.CustomerFax;
            this.CustomerPosition.Value = form.CustomerPosition;
            this.CustomerDepartment.Value = form.CustomerDepartment;
            this.CustomerContactPerson.Value = form.CustomerContactPerson;
            this.CustomerTitle.Value = form.CustomerTitle;

            // Quote fields are also part of IForm and are copied on every call, even for forms
            // that are not quotes.
            this.QuoteSubject.Value = form.QuoteSubject;
            this.QuoteDeliveryDueDate.Value = form.QuoteDeliveryDueDate;
            this.QuoteDealProcess.Value = form.QuoteDealProcess;
            this.QuoteDeliveryPlace.Value = form.QuoteDeliveryPlace;
            this.QuoteExpirationDate.Value = form.QuoteExpirationDate;

            // 販クラ 個別項目
            var model = form as FormHanbaiClassic;
            // The as-cast yields null for any other IForm type. In that case only the common
            // fields above are copied, and FormItems keeps whatever rows it already held.
            if (model != null)
            {
                // Everything in this block exists only on FormHanbaiClassic, so these holders keep
                // their previous values when a different form type is loaded.
                this.Title.Value = model.Title;
                this.DeliveryDueDate.Value = model.DeliveryDueDate;
                // The start and end form numbers are turned into strings with ToString, the same
                // way FormNo is at the top.
                this.FormNoStart.Value = model.FormNoStart.ToString();
                this.FormNoEnd.Value = model.FormNoEnd.ToString();
                this.DeliveryDestination.Value = model.DeliveryDestination;
                this.CategoryCode.Value = model.CategoryCode;
                this.FormDivision.Value = model.FormDivision;
                this.OwnCompayCode.Value = model.OwnCompayCode;
                this.OwnMailAddress.Value = model.OwnMailAddress;
                this.OwnHomepage.Value = model.OwnHomepage;

                // Corporate and billing codes and the seven CustomerZip parts are copied one to
                // one, with no splitting or joining of the zip.
                this.CustomerCorporateCode.Value = model.CustomerCorporateCode;
                this.BillingCustomerCode.Value = model.BillingCustomerCode;
                this.BillingCustomerName.Value = model.BillingCustomerName;
                this.CustomerZip1.Value = model.CustomerZip1;
                this.CustomerZip2.Value = model.CustomerZip2;
                this.CustomerZip3.Value = model.CustomerZip3;
                this.CustomerZip4.Value = model.CustomerZip4;
                this.CustomerZip5.Value = model.CustomerZip5;
                this.CustomerZip6.Value = model.CustomerZip6;
                this.CustomerZip7.Value = model.CustomerZip7;

                // The delivery-customer block mirrors the customer block; each holder takes the
                // matching model property unchanged.
                this.DeliveryCustomerCode.Value = model.DeliveryCustomerCode;
                this.DeliveryCustomerZip.Value = model.DeliveryCustomerZip;
                this.DeliveryCustomerAddress1.Value = model.DeliveryCustomerAddress1;
                this.DeliveryCustomerAddress2.Value = model.DeliveryCustomerAddress2;
                this.DeliveryCustomerName.Value = model.DeliveryCustomerName;
                this.DeliveryCustomerContactPerson.Value = model.DeliveryCustomerContactPerson;
                this.DeliveryCustomerTel.Value = model.DeliveryCustomerTel;
                this.DeliveryCustomerFax.Value = model.DeliveryCustomerFax;

                // Cutoff and issue dates are copied as they are; no date conversion happens here.
                this.CutoffDate.Value = model.CutoffDate;
                this.IssueDate.Value = model.IssueDate;

                // Amounts are copied, not recalculated, so Total, ConsumptionTax and
                // TotalWithoutTax shown in the editor are exactly the values stored on the model.
                this.Total.Value = model.Total;
                this.ConsumptionTax.Value = model.ConsumptionTax;
                this.TotalWithoutTax.Value = model.TotalWithoutTax;
                this.PrevTotal.Value = model.PrevTotal;
                this.PaidMoney.Value = model.PaidMoney;
                this.CarryOver.Value = model.CarryOver;
                this.ThisBuy.Value = model.ThisBuy;
                this.ThisTotal.Value = model.ThisTotal;
                // Copied like the other customer fields; no formatting of the number is done here.
                this.CustomerTelForYamato.Value = model.CustomerTelForYamato;

                // The page and per-tax values are the last scalars copied. The item rows are
                // loaded after them, and that call clears and rebuilds FormItems.
                this.PageNum.Value = model.PageNum;
                this.TotalTitleByTax1.Value = model.TotalTitleByTax1;
                this.TotalTitleByTax2.Value = model.TotalTitleByTax2;
                this.ConsumptionTaxTitle1.Value = model.ConsumptionTaxTitle1;
                this.ConsumptionTaxTitle2.Value = model.ConsumptionTaxTitle2;
                this.TotalAmountByTax1.Value = model.TotalAmountByTax1;
                this.TotalAmountByTax2.Value = model.TotalAmountByTax2;
                this.ConsumptionTax1.Value = model.ConsumptionTax1;
                this.ConsumptionTax2.Value = model.ConsumptionTax2;

                //Items
                this.LoadFormItems<FormItemBaseHanbaiClassic>(model.Items);

            }
        }

        /// <summary>
        /// Subscribes OnFormNoChanged, OnOwnZipChanged, OnCustomerZipChanged, the two
        /// withholding-tax handlers, OnTaxCountingChanged and OnPrevTotalChanged to their holders.
        /// Because += always adds a delegate, each call adds one more handler to every one of these
        /// events, so calling it twice makes each handler run twice per change.
        /// </summary>
        private void SetPropertyChangedEvents()
        {
            // Each line passes MakeWeak the handler and a lambda that removes a given handler from
            // the same event; the wrapper MakeWeak returns is what gets added with +=.
            this.FormNo.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<string>>(OnFormNoChanged, (eh) => this.FormNo.ValueChanged -= eh);
            this.OwnZip.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<string>>(OnOwnZipChanged, (eh) => this.OwnZip.ValueChanged -= eh);
            this.CustomerZip.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<string>>(OnCustomerZipChanged, (eh) => this.CustomerZip.ValueChanged -= eh);
            // The generic argument of MakeWeak must match the holder's value type:
            // GensenZeigakuType here, decimal? for GensenZeigaku and PrevTotal, TaxCounting for
            // TaxCounting.
            this.GensenZeigakuType.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<GensenZeigakuType>>(OnGensenZeigakuTypeChanged, (eh) => this.GensenZeigakuType.ValueChanged -= eh);
            this.GensenZeigaku.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<decimal?>>(OnGensenZeigakuChanged, (eh) => this.GensenZeigaku.ValueChanged -= eh);
            this.TaxCounting.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<TaxCounting>>(OnTaxCountingChanged, (eh) => this.TaxCounting.ValueChanged -= eh);
            // Only seven holders are wired here; changes to other values, such as Total or
            // ThisTotal, reach no handler through this method.
            this.PrevTotal.ValueChanged += EventHandlerUtils.MakeWeak<ValueChangedEventArgs<decimal?>>(OnPrevTotalChanged, (eh) => this.PrevTotal.ValueChanged -= eh);

        }
        /// <summary>
        /// モデルのコレクションを、UIのコレクションにLoadする
        /// </summary>
        /// <param name="items">モデルのコレクション</param>
        private void LoadFormItems<T>(ObservableCollection<T> items)
            where T : FormItemBase
        {
            // 読み込む前に中身を空にしないと、行数が増えてしまう
            this.FormItems.Clear();
            // A null collection throws NullReferenceException when the loop starts, after
            // FormItems has already been cleared. An empty one leaves FormItems empty and still
            // reaches UpdateDataIndex.
            foreach (var item in items)
            {
                // The row type is chosen per item from the item's runtime type, so one collection
                // can hold both kinds of row view model.
                FormItemRowDataViewModel itemvm = null;
                // Example: items [plain, detailed, plain] become [FormItemRowDataViewModel,
                // FormDetailedItemRowDataViewModel, FormItemRowDataViewModel], in the same order.
                if (item is FormDetailedItem)
                {
                    itemvm = new FormDetailedItemRowDataViewModel();
                }
                else
                {
                    itemvm = new FormItemRowDataViewModel();
                }
                // InitializeChild runs before Model is set and before the row is added, so the row
                // is set up by its parent before it sees any data.
                this.InitializeChild(itemvm);
                // The row receives the model item itself, so edits made through the row act on the
                // object held in the form's Items.
                itemvm.Model = item;
                // Rows are appended in source order, so FormItems matches the model collection one
                // to one.
                this.FormItems.Add(itemvm);
            }
            // Called once after every row is added, rather than per row, so data indexes are
            // assigned over the complete list.
            UpdateDataIndex();
        }

        /// <summary>
        /// ページリストにレイアウト毎に、表示用のページVMを作成＆追加する。
        /// 一度も使われていなければ、新規に作成して保持
        /// </summary>
        /// <param name="layout">Layout</param>
        private void LoadFormPages(ILayout layout)
        {
            // Page collections are cached per layout ID. A second call for the same ID reuses the
            // stored collection and skips the creation below, including the tile page setup.
            if (!PagesDictionary.TryGetValue(layout.ID, out var pages))
            {
                // A new, empty collection is stored before any page is created, so a later call
                // with the same ID gets this same instance back.
                pages = new ObservableCollection<PageViewModel>();
                PagesDictionary.Add(layout.ID, pages);

                // Tileの場合には、1ページを作成する
                if (layout is TileLayout)
                {
                    // A tile layout always has exactly one page.
                    PageCount = 1;
                    // The cast throws InvalidCastException if CreatePage returns anything other
                    // than a TilesViewModel for this form type.
                    var tiles = (TilesViewModel)CreatePage(layout.FormType);
                    // The single tile page gets index 0, the only index a tile layout uses.
                    tiles.PageIndex = 0;
                    // The tile page loads the view model's current Layout property rather than the
                    // layout parameter.
                    tiles.LoadLayout(this.Layout);
                    // Model data is synced into the page after its layout is loaded and before its
                    // view tiles are built.
                    SyncModelData(tiles);
                    // The view tiles are built from a list holding only this page, because a tile
                    // layout has no other pages.
                    tiles.CreateViewTiles(new List<TilesViewModel>() { tiles });
                    // The finished tile page is the only entry in the new collection, so pages[0]
                    // below is this page.
                    pages.Add(tiles);
                }
            }

            // Tileの場合は、ページ数を1にする
            if (layout is TileLayout)
            {
                // Repeated outside the creation block so that switching back to a cached tile
                // layout also sets PageCount to 1, overwriting whatever count a section layout
                // left behind.
                PageCount = 1;
            }

            // 表示用のページリストを更新する
            this.Pages = pages;

            // Pages already points at this collection before this branch runs, so work done
            // through Pages in LoadTableRowCount or UpdateFormPages lands on it. For a section
            // layout seen for the first time the collection is still empty at this point, and
            // pages[0] below needs these calls to have added a page; for a layout that is neither
            // tile nor section and not cached, pages[0] throws ArgumentOutOfRangeException.
            if (layout is SectionLayout)
            {
                // 【重要】行数を読込・反映して、ページ表示まで実施
                LoadTableRowCount(layout as SectionLayout);

                // ★ ページリストで、ページ数をレイアウト組をもとに調整する
                UpdateFormPages(false);
            }

            // 初期表示するページを指定
            this.CurrentPage = pages[0];
        }
        #endregion
    }
}
