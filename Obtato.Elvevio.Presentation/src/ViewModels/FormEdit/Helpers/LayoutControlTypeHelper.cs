/*
 * Maps each LayoutControlType value of the form layout editor to what the editor needs about it: a
 * caption, a toolbox icon, a fresh view model for a placed control or a table cell, a label flag,
 * tooltip text, a default size, preview text, and whether the type may be placed on a given
 * FormType. Each mapping is its own switch over the enum, so a new control type has to be added to
 * each switch that should know it. Most of the switches throw NotSupportedException for a value
 * they lack, while IsLabel, the size, tooltip and preview methods fall back to false, 0, an empty
 * string or null. The only shared state is nine static per-form lists. CanPlaceable fills each one
 * lazily the first time it finds it empty, and after that only searches it with Contains.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// LayoutControlTypeの拡張メソッドクラス
    /// </summary>
    public static class LayoutControlTypeHelper
    {
        /// <summary>
        /// Cache of the types allowed on FormType.Quote forms. CanPlaceable treats an empty list as
        /// not yet built, calls InitializeQuoteControlList, and after that only reads it. This is
        /// the only list that holds Abstract, QuoteSubject, FormNo and the product detail columns
        /// together with the four other Quote* header fields.
        /// </summary>
        private static List<LayoutControlType> _quoteControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.TotalQuote. Unlike the Quote list, it holds FormNoStart and FormNoEnd
        /// instead of FormNo, has no Abstract or QuoteSubject, and offers the detail columns
        /// DetailFormNo, DetailSubject, DetailTotalWithoutTax, DetailConsumptionTax and
        /// DetailQuotePrice instead of product columns.
        /// </summary>
        private static List<LayoutControlType> _totalQuoteControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.OrderAcknowledgment. It mirrors the Quote set without the Quote*
        /// header fields and the registration-number pair, and adds DeliveryDueDate and
        /// DeliveryDestination.
        /// </summary>
        private static List<LayoutControlType> _orderAcknowledgmentControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.Order. It is the only list that contains the DeliveryCustomer*
        /// fields. Among the money totals it offers Total but neither ConsumptionTax nor
        /// TotalWithoutTax.
        /// </summary>
        private static List<LayoutControlType> _orderControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.Waybill. It has no Table, FormDate, FormNo or PageIndexLabel entry.
        /// It is the only list with CustomerZip1 through CustomerZip7 and CustomerTelForYamato.
        /// </summary>
        private static List<LayoutControlType> _waybillControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.SalesTicket. It is the only list holding CategoryCode, FormDivision,
        /// OwnCompayCode and CustomerCorporateCode, and it has no Title entry.
        /// </summary>
        private static List<LayoutControlType> _salesTicketControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.Detailed. It is the only list with BillingCustomerCode,
        /// BillingCustomerName, DetailFormDate, DetailSaleMoney, DetailPaidMoney and
        /// DetailTaxClassSimbol. For totals it uses the PrevTotal to ThisTotal balance chain rather
        /// than Total.
        /// </summary>
        private static List<LayoutControlType> _detailedControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.Total. It has no Table, so no detail columns, and it is the only list
        /// that allows PageNum and the numbered tax-rate titles and amounts.
        /// </summary>
        private static List<LayoutControlType> _totalControlList = new List<LayoutControlType>();
        /// <summary>
        /// Cache for FormType.Reciept. It is the only list with RecieptPrice, RecieptIncludedTax
        /// and RecieptCopyLabel, and it has neither Table nor PageIndexLabel.
        /// </summary>
        private static List<LayoutControlType> _recieptControlList = new List<LayoutControlType>();

        /// <summary>
        /// LayoutControlTypeを表示用テキストに変換する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>表示用テキスト</returns>
        public static string ToDisplayString(this LayoutControlType controlType)
        {
            // Each case returns a fixed Japanese caption. A value without a case reaches the
            // default and throws NotSupportedException, so any member added to LayoutControlType
            // needs a caption here before its name is requested.
            switch (controlType)
            {
                // The three free-entry text box types share one caption prefix and differ only in
                // the bracketed kind: string, number or date. ToViewModel and ToCellViewModel
                // likewise give each of them its own unbound class.
                case LayoutControlType.StringTextBox:
                    return "テキスト(文字列)";

                case LayoutControlType.NumTextBox:
                    return "テキスト(数値)";

                case LayoutControlType.DateTextBox:
                    return "テキスト(日付)";

                // Line, Rectangle, Table, Image and LeftAlignedPanel are the layout shapes and
                // containers. Each has a dedicated icon and view model, and ToCellViewModel
                // rejects them all.
                case LayoutControlType.Line:
                    return "線";

                case LayoutControlType.Rectangle:
                    return "四角";

                case LayoutControlType.Table:
                    return "テーブル";

                // PageIndexLabel and PageNum further down are separate types with separate
                // captions. PageIndexLabel gets the label icon and PageNumLabelViewModel, while
                // PageNum becomes a string-bound text box with the text box icon.
                case LayoutControlType.PageIndexLabel:
                    return "ページ番号ラベル";

                case LayoutControlType.Image:
                    return "画像";

                case LayoutControlType.LeftAlignedPanel:
                    return "左詰めパネル";

                //見積書
                case LayoutControlType.ProductCode:
                    // ProductCode through Note are detail columns. ToViewModel makes Quantity,
                    // Each and Price DetailNumBindTextBoxViewModel and makes the other four
                    // DetailStringBindTextBoxViewModel, so the caption gives no hint of the value
                    // kind.
                    return "商品コード";

                case LayoutControlType.ProductName:
                    return "商品名";

                case LayoutControlType.Unit:
                    return "単位";

                case LayoutControlType.Quantity:
                    return "数量";

                case LayoutControlType.Each:
                    return "単価";

                case LayoutControlType.Price:
                    return "金額";

                case LayoutControlType.Note:
                    return "備考"; 

                //請求書 
                case LayoutControlType.Abstract:
                    // Abstract is offered on Quote, OrderAcknowledgment, Order, SalesTicket and
                    // Reciept forms. It is bound as a string and gets a default width of 6 cm.
                    return "摘要";

                case LayoutControlType.BusinessName:
                    // The issuing-side fields, BusinessName, the Own* group and SalesPerson, use
                    // the 自社 prefix in their captions. The receiving-side Customer* group further
                    // down uses 取引先.
                    return "自社名";

                case LayoutControlType.OwnZip:
                    return "自社郵便番号";

                case LayoutControlType.OwnAddress1:
                    return "自社住所1";

                case LayoutControlType.OwnAddress2:
                    return "自社住所2";

                case LayoutControlType.OwnTel:
                    return "自社TEL";

                case LayoutControlType.OwnFax:
                    return "自社FAX";

                case LayoutControlType.SalesPerson:
                    return "自社担当者";

                case LayoutControlType.SalesPersonSeals:
                    // SalesPersonSeals is the only type with the MarkTool icon and
                    // SalesPersonSealsViewModel. Its default box is 3 cm by 3 cm, the same as
                    // Rectangle and Image.
                    return "担当者印";

                case LayoutControlType.Total:
                    // Total and the amounts that follow through ThisTotal are shown as numeric
                    // bound labels by ToViewModel. ToIconUri gives them the label icon and IsLabel
                    // reports them as labels.
                    return "合計金額";

                case LayoutControlType.GensenZeigaku:
                    // GensenZeigaku is grouped with the money totals in every mapping here: label
                    // icon, NumBindLabelViewModel, numeric cell, 0.6 cm height and a 2.5 cm width.
                    return "源泉徴収税額"; 

                case LayoutControlType.TotalWithoutTax:
                    return "税抜額";

                case LayoutControlType.RecieptPrice:
                    // The two receipt amounts become NumBindTextBoxViewModel rather than labels,
                    // and IsLabel returns false for them.
                    return "領収証金額";

                case LayoutControlType.RecieptIncludedTax:
                    return "領収証内消費税額";

                case LayoutControlType.RecieptCopyLabel:
                    // RecieptCopyLabel is the one receipt type for which IsLabel returns true.
                    // ToViewModel binds it as a string text box.
                    return "控え";

                case LayoutControlType.PrevTotal:
                    // PrevTotal, PaidMoney, CarryOver, ThisBuy and ThisTotal make up the balance
                    // chain used on Detailed and Total forms. PrevTotal is the only one built as a
                    // numeric text box; the rest are numeric labels.
                    return "前回請求額";

                case LayoutControlType.PaidMoney:
                    return "入金額";

                case LayoutControlType.CarryOver:
                    return "繰越金額";

                case LayoutControlType.ThisTotal:
                    return "今回請求額";

                case LayoutControlType.Label:
                    // Label is the fixed-text label. It maps to StaticLabelViewModel, and in
                    // tables it maps to the base TableCellViewModel itself.
                    return "固定文字ラベル";

                case LayoutControlType.DetailFormDate:
                    // DetailFormDate and FormDate share one caption, as do DetailFormNo and FormNo
                    // below. A caption therefore cannot be turned back into a unique type. The
                    // Detail variants become Detail* view models, while the plain ones bind as
                    // header fields.
                    return "伝票日付";

                case LayoutControlType.DetailFormNo:
                    return "伝票番号";

                case LayoutControlType.FormDate:
                    return "伝票日付";


                case LayoutControlType.FormNo:
                    return "伝票番号";

                case LayoutControlType.CustomerCode:
                    // The Customer* captions cover code, name, zip, two address lines, phone and
                    // fax. They are bound as strings and share a 0.6 cm default height.
                    return "取引先コード";

                case LayoutControlType.CustomerName:
                    return "取引先名";

                case LayoutControlType.CustomerZip:
                    return "取引先郵便番号"; 

                case LayoutControlType.CustomerAddress1:
                    return "取引先住所1";

                case LayoutControlType.CustomerAddress2:
                    return "取引先住所2";

                case LayoutControlType.CustomerTel:
                    return "取引先TEL";

                case LayoutControlType.CustomerFax:
                    return "取引先FAX";

                case LayoutControlType.CustomerDepartment:
                    // Department, position, contact person and honorific each have their own
                    // caption, and all four default to a 3 cm wide box.
                    return "取引先担当者部署";

                case LayoutControlType.CustomerPosition:
                    return "取引先担当者役職";

                case LayoutControlType.CustomerContactPerson:
                    return "取引先担当者";

                case LayoutControlType.CustomerTitle:
                    return "取引先担当者敬称";

                case LayoutControlType.QuoteSubject:
                    // The Quote* captions all carry the 見積書 prefix. QuoteDeliveryDueDate and
                    // QuoteExpirationDate have date-like captions but are built as
                    // StringBindTextBoxViewModel, not as date-bound boxes.
                    return "見積書件名";

                case LayoutControlType.QuoteDeliveryDueDate:
                    return "見積書納入期限";

                case LayoutControlType.QuoteDealProcess:
                    return "見積書取引方法";

                case LayoutControlType.QuoteDeliveryPlace:
                    return "見積書納入場所";

                case LayoutControlType.QuoteExpirationDate:
                    return "見積書有効期限"; 

                case LayoutControlType.ConsumptionTax:
                    // ConsumptionTax and DetailConsumptionTax share this caption. The header one
                    // becomes a numeric label and the detail one a detail numeric text box.
                    return "消費税額";

                case LayoutControlType.ThisBuy:
                    // ThisBuy shares its group with the other balance amounts, but its caption
                    // differs from DetailSaleMoney's.
                    return "今回売上額";

                case LayoutControlType.Title:
                    return "タイトル";

                case LayoutControlType.CutoffDate:
                    // CutoffDate and IssueDate are date-bound in both ToViewModel and
                    // ToCellViewModel. IssueDate appears in every form list, while CutoffDate
                    // appears in none of them.
                    return "締日";

                case LayoutControlType.IssueDate:
                    return "処理日";


                case LayoutControlType.DeliveryDueDate:
                    // DeliveryDueDate is a real date-bound field, unlike QuoteDeliveryDueDate,
                    // which is string-bound.
                    return "納入期日";


                case LayoutControlType.FormNoStart:
                    // FormNoStart and FormNoEnd carry a from/to suffix in their captions. They can
                    // only be placed on TotalQuote forms.
                    return "伝票番号（から）";

                case LayoutControlType.FormNoEnd:
                    return "伝票番号（まで）";

                case LayoutControlType.DeliveryDestination:
                    return "納入先名";

                case LayoutControlType.CategoryCode:
                    // CategoryCode and FormDivision are string-bound header fields, placeable only
                    // on SalesTicket forms.
                    return "分類コード";

                case LayoutControlType.FormDivision:
                    return "伝票区分";

                case LayoutControlType.OwnCompayCode:
                    // The caption for OwnCompayCode differs from the sample text ToDummyData gives
                    // for it. The member name is used as it stands.
                    return "自社取引先コード"; 

                case LayoutControlType.OwnMailAddress:
                    return "自社メールアドレス";

                case LayoutControlType.OwnHomepage:
                    return "自社ホームページ";

                case LayoutControlType.CustomerCorporateCode:
                    // CustomerCorporateCode is a separate type from CustomerCode. It is only
                    // placeable on SalesTicket forms.
                    return "取引先企業コード";

                case LayoutControlType.BillingCustomerCode:
                    // The billing customer pair appears only in the Detailed list. Both are bound
                    // as strings, and the name defaults to 4.5 cm wide.
                    return "請求先コード";

                case LayoutControlType.BillingCustomerName:
                    return "請求先名";

                case LayoutControlType.CustomerZip1:
                    // CustomerZip1 through CustomerZip7 each stand for one digit position of the
                    // customer zip, one caption per position. Each defaults to a 2 cm wide box and
                    // is placeable only on Waybill forms.
                    return "取引先郵便番号1桁目";

                case LayoutControlType.CustomerZip2:
                    return "取引先郵便番号2桁目";

                case LayoutControlType.CustomerZip3:
                    return "取引先郵便番号3桁目";

                case LayoutControlType.CustomerZip4:
                    return "取引先郵便番号4桁目";

                case LayoutControlType.CustomerZip5:
                    return "取引先郵便番号5桁目";

                case LayoutControlType.CustomerZip6:
                    return "取引先郵便番号6桁目";

                case LayoutControlType.CustomerZip7:
                    return "取引先郵便番号7桁目";

                case LayoutControlType.DeliveryCustomerCode:
                    // The DeliveryCustomer* captions use the 発送先 prefix. All of them are
                    // string-bound header fields, allowed only on Order forms.
                    return "発送先コード";

                case LayoutControlType.DeliveryCustomerZip:
                    return "発送先郵便番号";

                case LayoutControlType.DeliveryCustomerAddress1:
                    return "発送先住所1";

                case LayoutControlType.DeliveryCustomerAddress2:
                    return "発送先住所2";

                case LayoutControlType.DeliveryCustomerName:
                    return "発送先名称";

                case LayoutControlType.DeliveryCustomerContactPerson:
                    return "発送先担当者";

                case LayoutControlType.DeliveryCustomerTel:
                    return "発送先電話番号";

                case LayoutControlType.DeliveryCustomerFax:
                    return "発送先FAX番号"; 

                case LayoutControlType.DetailSaleMoney:
                    // DetailPaidMoney shares its caption with PaidMoney above. The detail one is a
                    // detail numeric text box and the header one a numeric label.
                    return "売上額";

                case LayoutControlType.DetailPaidMoney:
                    return "入金額";

                case LayoutControlType.DetailTaxClass:
                    // DetailTaxClass and DetailTaxClassSimbol are string-bound detail columns. The
                    // symbol variant is placeable only on Detailed forms.
                    return "課税区分";

                case LayoutControlType.DetailTaxClassSimbol:
                    return "税込マーク";

                case LayoutControlType.DetailNumberOfCase:
                    // DetailNumberOfCase and DetailCase are numeric detail columns in both
                    // ToViewModel and ToCellViewModel.
                    return "入数";

                case LayoutControlType.DetailCase:
                    return "ケース";

                case LayoutControlType.DetailModelNumber:
                    // Model number, colour and size are string-bound detail columns, available on
                    // every list that has product columns.
                    return "規格・型番";

                case LayoutControlType.DetailColor:
                    return "色";

                case LayoutControlType.DetailSize:
                    return "サイズ";

                case LayoutControlType.DetailSubject:
                    // DetailSubject is a string detail column, placeable only on TotalQuote forms.
                    return "件名";

                case LayoutControlType.DetailTotalWithoutTax:
                    // DetailTotalWithoutTax has a different caption from TotalWithoutTax, so the
                    // header and detail amounts can be told apart by name.
                    return "税抜金額";

                case LayoutControlType.DetailConsumptionTax:
                    return "消費税額";

                case LayoutControlType.DetailQuotePrice:
                    // DetailQuotePrice is a numeric detail column, placeable only on TotalQuote
                    // forms.
                    return "見積金額";

                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    // DetailCategoryOnlyReturnedOrDiscount is a string detail column allowed on
                    // SalesTicket and Detailed forms.
                    return "内訳";

                case LayoutControlType.CustomerTelForYamato:
                    // This telephone variant has its own caption. In the size methods its default
                    // box is 0.8 cm tall and 5.25 cm wide, against 0.6 cm and 3 cm for
                    // CustomerTel.
                    return "取引先TEL（ヤマト運輸専用）";

                case LayoutControlType.TekikakuSeikyushoTorokuNoTitle:
                    // The registration-number title and value are a pair of string-bound fields,
                    // each 3 cm wide. Both are placeable on Quote, SalesTicket, Detailed and Total
                    // forms.
                    return "登録番号タイトル";

                case LayoutControlType.TekikakuSeikyushoTorokuNo:
                    return "登録番号";

                case LayoutControlType.PageNum:
                    // PageNum is string-bound, 2 cm wide, and allowed only on Total forms.
                    return "ページ数";

                #region 他のバリエーションは、インクリメント
                // Suffixes 1 and 2 form parallel sets. The titles become
                // StringBindTextBoxViewModel with the text box icon, while the amounts from
                // TotalAmountByTax1 onward become NumBindLabelViewModel with the label icon.
                case LayoutControlType.TotalTitleByTax1:
                    return "税率ごとの合計額タイトル1";

                case LayoutControlType.TotalTitleByTax2:
                    return "税率ごとの合計額タイトル2";

                case LayoutControlType.ConsumptionTaxTitle1:
                    return "税率ごとの消費税額タイトル1";

                case LayoutControlType.ConsumptionTaxTitle2:
                    return "税率ごとの消費税額タイトル2";

                case LayoutControlType.TotalAmountByTax1:
                    return "税率ごとの合計額1";

                case LayoutControlType.TotalAmountByTax2:
                    return "税率ごとの合計額2";

                case LayoutControlType.ConsumptionTax1:
                    return "税率ごとの消費税額1";

                case LayoutControlType.ConsumptionTax2:
                    return "税率ごとの消費税額2"; 
                #endregion

                case LayoutControlType.NextPageLabel:
                    // NextPageLabel is string-bound, 2.5 cm wide, and IsLabel reports it as a
                    // label.
                    return "次ページへラベル";

                // Reached by any value without a caption. The throw surfaces a missing case as
                // soon as a caption is requested.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// LayoutControlTypeからアイコンのリソースへのURIに変換する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>アイコンのリソースへのURI</returns>
        public static Uri ToIconUri(this LayoutControlType controlType)
        {
            // Groups types by the toolbox icon drawn for them and builds a new Uri on each call.
            // UriKind.RelativeOrAbsolute keeps the leading-slash path as a relative reference for
            // WPF to resolve against the application's resources.
            switch (controlType)
            {
                // The free-entry text boxes, the detail columns and the bound header text fields
                // all fall through to the shared TextboxTool icon, whether ToViewModel treats them
                // as string, number or date.
                case LayoutControlType.StringTextBox:
                case LayoutControlType.NumTextBox:
                case LayoutControlType.DateTextBox:
                case LayoutControlType.DetailFormDate:
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.ProductCode:
                case LayoutControlType.ProductName:
                case LayoutControlType.Unit:
                case LayoutControlType.Quantity:
                case LayoutControlType.Each:
                case LayoutControlType.Price:
                case LayoutControlType.Note:
                case LayoutControlType.FormDate:
                case LayoutControlType.FormNo:

                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                // The receipt amounts and PrevTotal are numeric text boxes in ToViewModel, and
                // they get the text box icon here rather than the label icon.
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.RecieptCopyLabel:
                case LayoutControlType.PrevTotal:

                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                case LayoutControlType.Title:
                case LayoutControlType.CutoffDate:
                case LayoutControlType.IssueDate:
                case LayoutControlType.DeliveryDueDate:
                case LayoutControlType.FormNoStart:
                case LayoutControlType.FormNoEnd:
                case LayoutControlType.DeliveryDestination:
                case LayoutControlType.CategoryCode:
                case LayoutControlType.FormDivision:
                case LayoutControlType.OwnCompayCode:
                case LayoutControlType.OwnMailAddress:
                case LayoutControlType.OwnHomepage:
                case LayoutControlType.CustomerCorporateCode:
                case LayoutControlType.BillingCustomerCode:
                case LayoutControlType.BillingCustomerName:
                case LayoutControlType.CustomerZip1:
                case LayoutControlType.CustomerZip2:
                case LayoutControlType.CustomerZip3:
                case LayoutControlType.CustomerZip4:
                case LayoutControlType.CustomerZip5:
                case LayoutControlType.CustomerZip6:
                case LayoutControlType.CustomerZip7:
                case LayoutControlType.DeliveryCustomerCode:
                case LayoutControlType.DeliveryCustomerZip:
                case LayoutControlType.DeliveryCustomerAddress1:
                case LayoutControlType.DeliveryCustomerAddress2:
                case LayoutControlType.DeliveryCustomerName:
                case LayoutControlType.DeliveryCustomerContactPerson:
                case LayoutControlType.DeliveryCustomerTel:
                case LayoutControlType.DeliveryCustomerFax:
                case LayoutControlType.DetailSaleMoney:
                case LayoutControlType.DetailPaidMoney:
                case LayoutControlType.DetailTaxClass:
                case LayoutControlType.DetailTaxClassSimbol:
                case LayoutControlType.DetailNumberOfCase:
                case LayoutControlType.DetailCase:
                case LayoutControlType.DetailModelNumber:
                case LayoutControlType.DetailColor:
                case LayoutControlType.DetailSize:
                case LayoutControlType.DetailSubject:
                case LayoutControlType.DetailTotalWithoutTax:
                case LayoutControlType.DetailConsumptionTax:
                case LayoutControlType.DetailQuotePrice:
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                case LayoutControlType.CustomerTelForYamato:
                case LayoutControlType.PageNum:
                // The tax-rate titles and the registration-number pair use the text box icon,
                // matching their string-bound view models.
                case LayoutControlType.TotalTitleByTax1:
                case LayoutControlType.TotalTitleByTax2:
                case LayoutControlType.ConsumptionTaxTitle1:
                case LayoutControlType.ConsumptionTaxTitle2:
                case LayoutControlType.TekikakuSeikyushoTorokuNoTitle:
                case LayoutControlType.TekikakuSeikyushoTorokuNo:
                case LayoutControlType.NextPageLabel:
                    return new Uri("/Views/FormEdit/Resources/Images/TextboxTool.ico", UriKind.RelativeOrAbsolute);

                // This group is exactly the set of types that ToViewModel turns into
                // StaticLabelViewModel, PageNumLabelViewModel or NumBindLabelViewModel, so a type
                // moved between those view models should move here too.
                case LayoutControlType.Label:
                case LayoutControlType.PageIndexLabel:
                case LayoutControlType.Total:
                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.GensenZeigaku:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:
                case LayoutControlType.TotalAmountByTax1:
                case LayoutControlType.TotalAmountByTax2:
                case LayoutControlType.ConsumptionTax1:
                case LayoutControlType.ConsumptionTax2:
                    return new Uri("/Views/FormEdit/Resources/Images/LabelTool.ico", UriKind.RelativeOrAbsolute);

                // The remaining shapes and containers each map to an icon of their own.
                case LayoutControlType.Line:
                    return new Uri("/Views/FormEdit/Resources/Images/LineTool.ico", UriKind.RelativeOrAbsolute);

                case LayoutControlType.Rectangle:
                    return new Uri("/Views/FormEdit/Resources/Images/SquareTool.ico", UriKind.RelativeOrAbsolute);

                case LayoutControlType.Image:
                    return new Uri("/Views/FormEdit/Resources/Images/ImageTool.ico", UriKind.RelativeOrAbsolute);

                case LayoutControlType.Table:
                    return new Uri("/Views/FormEdit/Resources/Images/TableTool.ico", UriKind.RelativeOrAbsolute);

                case LayoutControlType.LeftAlignedPanel:
                    return new Uri("/Views/FormEdit/Resources/Images/PanelTool.ico", UriKind.RelativeOrAbsolute);

                // SalesPersonSeals is the only type with the MarkTool icon.
                case LayoutControlType.SalesPersonSeals:
                    return new Uri("/Views/FormEdit/Resources/Images/MarkTool.ico", UriKind.RelativeOrAbsolute);

                // Any type without an icon throws instead of returning a fallback URI.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// レイアウトコントロール種別からレイアウトコントロールのViewModelを作成する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>レイアウトコントロールのViewModel</returns>
        public static LayoutControlViewModel ToViewModel(this LayoutControlType controlType)
        {
            // Picks the concrete view model class for a new control and passes controlType to its
            // Initialize through the Also helper. This lets classes such as
            // StringBindTextBoxViewModel, shared by many types, receive the specific type.
            switch (controlType)
            {
                // The three free-entry boxes get classes of their own, separate from the bound
                // variants below.
                case LayoutControlType.StringTextBox:
                    // 文字テキスト
                    return new StringTextBoxViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.NumTextBox:
                    // 数値テキスト
                    return new NumTextBoxViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.DateTextBox:
                    // 日付テキスト
                    return new DateTextBoxViewModel().Also(x => x.Initialize(controlType));

                // String-bound header fields. These include QuoteDeliveryDueDate and
                // QuoteExpirationDate despite their date-like captions, the tax-rate titles and
                // PageNum.
                case LayoutControlType.FormNo:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.RecieptCopyLabel:

                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                case LayoutControlType.Title:
                case LayoutControlType.FormNoStart:
                case LayoutControlType.FormNoEnd:
                case LayoutControlType.DeliveryDestination:
                case LayoutControlType.CategoryCode:
                case LayoutControlType.FormDivision:
                case LayoutControlType.OwnCompayCode:
                case LayoutControlType.OwnMailAddress:
                case LayoutControlType.OwnHomepage:
                case LayoutControlType.CustomerCorporateCode:
                case LayoutControlType.BillingCustomerCode:
                case LayoutControlType.BillingCustomerName:
                case LayoutControlType.CustomerZip1:
                case LayoutControlType.CustomerZip2:
                case LayoutControlType.CustomerZip3:
                case LayoutControlType.CustomerZip4:
                case LayoutControlType.CustomerZip5:
                case LayoutControlType.CustomerZip6:
                case LayoutControlType.CustomerZip7:
                case LayoutControlType.DeliveryCustomerCode:
                case LayoutControlType.DeliveryCustomerZip:
                case LayoutControlType.DeliveryCustomerAddress1:
                case LayoutControlType.DeliveryCustomerAddress2:
                case LayoutControlType.DeliveryCustomerName:
                case LayoutControlType.DeliveryCustomerContactPerson:
                case LayoutControlType.DeliveryCustomerTel:
                case LayoutControlType.DeliveryCustomerFax:
                case LayoutControlType.CustomerTelForYamato:
                case LayoutControlType.PageNum:
                case LayoutControlType.TotalTitleByTax1:
                case LayoutControlType.TotalTitleByTax2:
                case LayoutControlType.ConsumptionTaxTitle1:
                case LayoutControlType.ConsumptionTaxTitle2:
                case LayoutControlType.TekikakuSeikyushoTorokuNoTitle:
                case LayoutControlType.TekikakuSeikyushoTorokuNo:
                case LayoutControlType.NextPageLabel:
                    // 文字バインドテキスト
                    return new StringBindTextBoxViewModel().Also(x => x.Initialize(controlType));

                // Only these three header amounts become numeric text boxes. The other header
                // money values below become NumBindLabelViewModel, so PrevTotal and PaidMoney
                // produce different classes.
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.PrevTotal:
                    // 数値バインドテキスト
                    return new NumBindTextBoxViewModel().Also(x => x.Initialize(controlType));

                // Numeric bound labels. Together with Label and PageIndexLabel, these are the
                // types that ToIconUri gives the label icon.
                case LayoutControlType.Total:
                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.GensenZeigaku:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:
                case LayoutControlType.TotalAmountByTax1:
                case LayoutControlType.TotalAmountByTax2:
                case LayoutControlType.ConsumptionTax1:
                case LayoutControlType.ConsumptionTax2:
                    // 数値バインドラベル
                    return new NumBindLabelViewModel().Also(x => x.Initialize(controlType));

                // FormDate is the header date. DetailFormDate is handled separately below as a
                // detail date box.
                case LayoutControlType.FormDate:
                case LayoutControlType.CutoffDate:
                case LayoutControlType.IssueDate:
                case LayoutControlType.DeliveryDueDate:
                    // 日付バインドテキスト
                    return new DateBindTextBoxViewModel().Also(x => x.Initialize(controlType));

                // String detail columns. DetailFormNo lands here as text, while FormNo is a
                // string-bound header field.
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.ProductCode:
                case LayoutControlType.ProductName:
                case LayoutControlType.Unit:
                case LayoutControlType.Note:
                case LayoutControlType.DetailTaxClass:
                case LayoutControlType.DetailTaxClassSimbol:
                case LayoutControlType.DetailModelNumber:
                case LayoutControlType.DetailColor:
                case LayoutControlType.DetailSize:
                case LayoutControlType.DetailSubject:
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    // 明細文字テキスト
                    return new DetailStringBindTextBoxViewModel().Also(x => x.Initialize(controlType));

                // Numeric detail columns. These include Quantity, Each and Price, whose header
                // counterparts do not exist.
                case LayoutControlType.Quantity:
                case LayoutControlType.Each:
                case LayoutControlType.Price:
                case LayoutControlType.DetailSaleMoney:
                case LayoutControlType.DetailPaidMoney:
                case LayoutControlType.DetailNumberOfCase:
                case LayoutControlType.DetailCase:
                case LayoutControlType.DetailTotalWithoutTax:
                case LayoutControlType.DetailConsumptionTax:
                case LayoutControlType.DetailQuotePrice:
                    // 明細数値バインドテキスト
                    return new DetailNumBindTextBoxViewModel().Also(x => x.Initialize(controlType));

                // DetailFormDate is the only type built as DetailDateBindTextBoxViewModel.
                case LayoutControlType.DetailFormDate:
                    // 明細日付バインドテキスト
                    return new DetailDateBindTextBoxViewModel().Also(x => x.Initialize(controlType));

                // Each of the remaining types maps one-to-one to its own view model class.
                case LayoutControlType.Line:
                    // 線
                    return new LineViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.Label:
                    // 固定文字ラベル
                    return new StaticLabelViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.Rectangle:
                    // 四角
                    return new RectangleViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.Table:
                    // テーブル
                    return new TableViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.PageIndexLabel:
                    // ページ番号ラベル
                    return new PageNumLabelViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.Image:
                    // 画像
                    return new ImageViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.LeftAlignedPanel:
                    // 左詰めパネル
                    return new LeftAlignPanelViewModel().Also(x => x.Initialize(controlType));

                case LayoutControlType.SalesPersonSeals:
                    // 担当者印
                    return new SalesPersonSealsViewModel().Also(x => x.Initialize(controlType));

                // A type without a case throws, so a new enum member needs a class chosen here
                // before it can be placed.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// レイアウトコントロール種別からセルのViewModelを作成する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>セルのViewModel</returns>
        public static TableCellViewModel ToCellViewModel(this LayoutControlType controlType)
        {
            // Unlike ToViewModel, this returns each cell view model straight from its constructor
            // without calling Initialize(controlType). Header and detail variants also share
            // classes: FormNo and DetailFormNo both give StringBindTableCellViewModel, and
            // FormDate and DetailFormDate both give DateBindTableCellViewModel.
            switch (controlType)
            {
                // String-bound cells. These cover the string detail columns, the header text
                // fields, the delivery customer fields and NextPageLabel.
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.ProductCode:
                case LayoutControlType.ProductName:
                case LayoutControlType.Unit:
                case LayoutControlType.Note:
                case LayoutControlType.FormNo:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:

                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                case LayoutControlType.Title:
                case LayoutControlType.FormNoStart:
                case LayoutControlType.FormNoEnd:
                case LayoutControlType.DeliveryDestination:
                case LayoutControlType.CategoryCode:
                case LayoutControlType.FormDivision:
                case LayoutControlType.OwnCompayCode:
                case LayoutControlType.OwnMailAddress:
                case LayoutControlType.OwnHomepage:
                case LayoutControlType.CustomerCorporateCode:
                case LayoutControlType.BillingCustomerCode:
                case LayoutControlType.BillingCustomerName:
                case LayoutControlType.CustomerZip1:
                case LayoutControlType.CustomerZip2:
                case LayoutControlType.CustomerZip3:
                case LayoutControlType.CustomerZip4:
                case LayoutControlType.CustomerZip5:
                case LayoutControlType.CustomerZip6:
                case LayoutControlType.CustomerZip7:
                case LayoutControlType.DeliveryCustomerCode:
                case LayoutControlType.DeliveryCustomerZip:
                case LayoutControlType.DeliveryCustomerAddress1:
                case LayoutControlType.DeliveryCustomerAddress2:
                case LayoutControlType.DeliveryCustomerName:
                case LayoutControlType.DeliveryCustomerContactPerson:
                case LayoutControlType.DeliveryCustomerTel:
                case LayoutControlType.DeliveryCustomerFax:

                case LayoutControlType.DetailTaxClass:
                case LayoutControlType.DetailTaxClassSimbol:
                case LayoutControlType.DetailModelNumber:
                case LayoutControlType.DetailColor:
                case LayoutControlType.DetailSize:
                case LayoutControlType.DetailSubject:
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                case LayoutControlType.CustomerTelForYamato:
                case LayoutControlType.NextPageLabel:
                    // 文字バインドセル
                    return new StringBindTableCellViewModel();

                // One numeric cell class covers what ToViewModel splits three ways: the receipt
                // amounts and PrevTotal, which are text boxes there; the header totals, which are
                // labels; and the detail numbers.
                case LayoutControlType.Quantity:
                case LayoutControlType.Each:
                case LayoutControlType.Price:
                case LayoutControlType.Total:
                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.GensenZeigaku:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.PrevTotal:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:
                case LayoutControlType.DetailSaleMoney:
                case LayoutControlType.DetailPaidMoney:
                case LayoutControlType.DetailNumberOfCase:
                case LayoutControlType.DetailCase:
                case LayoutControlType.DetailTotalWithoutTax:
                case LayoutControlType.DetailConsumptionTax:
                case LayoutControlType.DetailQuotePrice:
                    // 数値バインドセル
                    return new NumBindTableCellViewModel();

                // Date-bound cells, for both the detail date and the four header date types.
                case LayoutControlType.DetailFormDate:
                case LayoutControlType.FormDate:
                case LayoutControlType.CutoffDate:
                case LayoutControlType.IssueDate:
                case LayoutControlType.DeliveryDueDate:
                    // 日付バインドセル
                    return new DateBindTableCellViewModel();

                // The free-entry boxes map to unbound cell classes, one per value kind.
                case LayoutControlType.StringTextBox:
                    // 文字テキストセル
                    return new StringTableCellViewModel();

                case LayoutControlType.NumTextBox:
                    // 数値テキストセル
                    return new NumTableCellViewModel();

                case LayoutControlType.DateTextBox:
                    // 日付テキストセル
                    return new DateTableCellViewModel();

                // PageIndexLabel gets its own page-number cell class.
                case LayoutControlType.PageIndexLabel:
                    // ページ番号ラベルセル
                    return new PageNumTableCellViewModel();

                // Label maps to the base cell class itself, with no binding subclass.
                case LayoutControlType.Label:
                    // 固定文字ラベルセル
                    return new TableCellViewModel();

                // Types with no cell form throw. These include Line, Rectangle, Table, Image,
                // LeftAlignedPanel, SalesPersonSeals, PageNum, RecieptCopyLabel, the
                // registration-number pair and the numbered tax-rate types.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// ラベルコントロールの種別か判別する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>ラベルコントロールの種別の場合はtrue、それ以外の場合はfalse</returns>
        public static bool IsLabel(this LayoutControlType controlType)
        {
            // Returns true for Label, PageIndexLabel, the header money labels from Total to
            // ThisTotal, RecieptCopyLabel and NextPageLabel. PrevTotal and the receipt amounts are
            // not in the set.
            switch (controlType)
            {
                case LayoutControlType.Label:
                case LayoutControlType.PageIndexLabel:
                case LayoutControlType.Total:
                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.GensenZeigaku:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.RecieptCopyLabel:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:
                case LayoutControlType.NextPageLabel:
                    return true;

                // Any other value, including one unknown to every other switch, gives false
                // instead of throwing.
                default:
                    return false;
            }
        }

        /// <summary>
        /// レイアウトコントロール種別から説明文を作成する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>説明文</returns>
        public static string ToTooltipText(this LayoutControlType controlType)
        {
            // Only LeftAlignedPanel has a tooltip. Every other type gets string.Empty, so callers
            // receive an empty string rather than null.
            switch (controlType)
            {
                case LayoutControlType.LeftAlignedPanel:
                    return "印刷時にコントロールを左詰めに配置";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// コントロールの高さを取得する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>コントロールの高さ</returns>
        public static double ToControlHeight(this LayoutControlType controlType)
        {
            switch (controlType)
            {
                // Text boxes, labels, LeftAlignedPanel and all bound header fields share the 0.6
                // cm height, whatever their width.
                case LayoutControlType.StringTextBox:
                case LayoutControlType.NumTextBox:
                case LayoutControlType.DateTextBox:
                case LayoutControlType.Label:
                case LayoutControlType.PageIndexLabel:
                case LayoutControlType.LeftAlignedPanel:
                case LayoutControlType.FormDate:
                case LayoutControlType.FormNo:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.Total:
                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.GensenZeigaku:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.RecieptCopyLabel:
                case LayoutControlType.PrevTotal:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:

                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                case LayoutControlType.Title:
                case LayoutControlType.CutoffDate:
                case LayoutControlType.IssueDate:
                case LayoutControlType.DeliveryDueDate:
                case LayoutControlType.FormNoStart:
                case LayoutControlType.FormNoEnd:
                case LayoutControlType.DeliveryDestination:
                case LayoutControlType.CategoryCode:
                case LayoutControlType.FormDivision:
                case LayoutControlType.OwnCompayCode:
                case LayoutControlType.OwnMailAddress:
                case LayoutControlType.OwnHomepage:
                case LayoutControlType.CustomerCorporateCode:
                case LayoutControlType.BillingCustomerCode:
                case LayoutControlType.BillingCustomerName:
                case LayoutControlType.CustomerZip1:
                case LayoutControlType.CustomerZip2:
                case LayoutControlType.CustomerZip3:
                case LayoutControlType.CustomerZip4:
                case LayoutControlType.CustomerZip5:
                case LayoutControlType.CustomerZip6:
                case LayoutControlType.CustomerZip7:
                case LayoutControlType.DeliveryCustomerCode:
                case LayoutControlType.DeliveryCustomerZip:
                case LayoutControlType.DeliveryCustomerAddress1:
                case LayoutControlType.DeliveryCustomerAddress2:
                case LayoutControlType.DeliveryCustomerName:
                case LayoutControlType.DeliveryCustomerContactPerson:
                case LayoutControlType.DeliveryCustomerTel:
                case LayoutControlType.DeliveryCustomerFax:
                case LayoutControlType.PageNum:
                case LayoutControlType.TotalTitleByTax1:
                case LayoutControlType.TotalTitleByTax2:
                case LayoutControlType.ConsumptionTaxTitle1:
                case LayoutControlType.ConsumptionTaxTitle2:
                case LayoutControlType.TotalAmountByTax1:
                case LayoutControlType.TotalAmountByTax2:
                case LayoutControlType.ConsumptionTax1:
                case LayoutControlType.ConsumptionTax2:
                case LayoutControlType.TekikakuSeikyushoTorokuNoTitle:
                case LayoutControlType.TekikakuSeikyushoTorokuNo:
                case LayoutControlType.NextPageLabel:
                    // 文字テキストボックス、ラベル
                    return DoubleHelper.CmToPixcel(0.6);

                // CustomerTelForYamato is the only type at 0.8 cm, taller than the 0.6 cm of
                // CustomerTel.
                case LayoutControlType.CustomerTelForYamato:
                    //ヤマト用得意先TEL
                    return DoubleHelper.CmToPixcel(0.8);

                // Shapes, images and the seal start as a 3 cm square, since their width is also 3
                // cm.
                case LayoutControlType.Rectangle:
                case LayoutControlType.Image:
                case LayoutControlType.SalesPersonSeals:
                    // 四角、画像、印
                    return DoubleHelper.CmToPixcel(3);

                // Line is 0.5 cm tall by 3 cm wide by default.
                case LayoutControlType.Line:
                    // 線
                    return DoubleHelper.CmToPixcel(0.5);

                // Types not listed, notably Table and the detail columns such as ProductCode,
                // Quantity and DetailFormDate, fall through to 0. Callers get a zero height rather
                // than an error.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// コントロールの幅を取得する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>コントロールの幅</returns>
        public static double ToControlWidth(this LayoutControlType controlType)
        {
            // Converts one of six centimetre widths, 2, 2.5, 3, 4.5, 5.25 or 6, with
            // DoubleHelper.CmToPixcel. For example, BusinessName gets 4.5 cm here and 0.6 cm from
            // ToControlHeight.
            switch (controlType)
            {
                // The 3 cm tier also takes Title, the date headers, phone, fax and contact fields,
                // RecieptIncludedTax and the registration-number pair.
                case LayoutControlType.StringTextBox:
                case LayoutControlType.NumTextBox:
                case LayoutControlType.DateTextBox:
                case LayoutControlType.Line:
                case LayoutControlType.Label:
                case LayoutControlType.Rectangle:
                case LayoutControlType.Image:
                case LayoutControlType.SalesPersonSeals:
                //見積書
                case LayoutControlType.FormDate:
                //請求書
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.RecieptIncludedTax:

                case LayoutControlType.Title:
                case LayoutControlType.CutoffDate:
                case LayoutControlType.IssueDate:
                case LayoutControlType.DeliveryDueDate:
                case LayoutControlType.DeliveryCustomerContactPerson:
                case LayoutControlType.DeliveryCustomerTel:
                case LayoutControlType.DeliveryCustomerFax:
                case LayoutControlType.TekikakuSeikyushoTorokuNoTitle:
                case LayoutControlType.TekikakuSeikyushoTorokuNo:
                    // 文字テキスト、数値テキスト、日付テキスト、線、ラベル、四角、画像、日付バインドテキスト、印
                    return DoubleHelper.CmToPixcel(3);

                // At 5.25 cm this telephone variant is wider than the 3 cm of CustomerTel.
                case LayoutControlType.CustomerTelForYamato:
                    //ヤマト用得意先TEL
                    return DoubleHelper.CmToPixcel(5.25);

                // The 2 cm tier covers codes, numbers and most money amounts. Each of CustomerZip1
                // through CustomerZip7 gets the same 2 cm as FormNo.
                case LayoutControlType.PageIndexLabel:
                case LayoutControlType.FormNo:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.Total:
                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.RecieptCopyLabel:
                case LayoutControlType.PrevTotal:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:
                case LayoutControlType.FormNoStart:
                case LayoutControlType.FormNoEnd:
                case LayoutControlType.CategoryCode:
                case LayoutControlType.FormDivision:
                case LayoutControlType.OwnCompayCode:
                case LayoutControlType.CustomerCorporateCode:
                case LayoutControlType.BillingCustomerCode:
                case LayoutControlType.CustomerZip1:
                case LayoutControlType.CustomerZip2:
                case LayoutControlType.CustomerZip3:
                case LayoutControlType.CustomerZip4:
                case LayoutControlType.CustomerZip5:
                case LayoutControlType.CustomerZip6:
                case LayoutControlType.CustomerZip7:
                case LayoutControlType.DeliveryCustomerCode:
                case LayoutControlType.PageNum:
                case LayoutControlType.TotalTitleByTax1:
                case LayoutControlType.TotalTitleByTax2:
                case LayoutControlType.ConsumptionTaxTitle1:
                case LayoutControlType.ConsumptionTaxTitle2:
                case LayoutControlType.TotalAmountByTax1:
                case LayoutControlType.TotalAmountByTax2:
                case LayoutControlType.ConsumptionTax1:
                case LayoutControlType.ConsumptionTax2:
                    // ページ番号ラベル、ラベル 
                    return DoubleHelper.CmToPixcel(2);

                // The 6 cm tier holds the long text fields: addresses, Abstract, the Quote*
                // fields, mail address, homepage and LeftAlignedPanel.
                case LayoutControlType.LeftAlignedPanel:
                case LayoutControlType.Abstract:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                //見積書
                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                    //請求書
                case LayoutControlType.DeliveryDestination:
                case LayoutControlType.OwnMailAddress:
                case LayoutControlType.OwnHomepage:
                case LayoutControlType.DeliveryCustomerAddress1:
                case LayoutControlType.DeliveryCustomerAddress2:
                    // 左詰めパネル
                    return DoubleHelper.CmToPixcel(6);

                // The 2.5 cm tier holds the whole zip fields, RecieptPrice, NextPageLabel and
                // GensenZeigaku. A whole zip box is therefore 2.5 cm, and each single-digit zip
                // box is 2 cm.
                case LayoutControlType.OwnZip:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.DeliveryCustomerZip:
                case LayoutControlType.NextPageLabel:
                    //請求書
                case LayoutControlType.GensenZeigaku:
                    // ラベル
                    return DoubleHelper.CmToPixcel(2.5);

                // Name fields get 4.5 cm, between the 3 cm short fields and the 6 cm address
                // fields.
                case LayoutControlType.BusinessName:
                case LayoutControlType.CustomerName:
                case LayoutControlType.BillingCustomerName:
                case LayoutControlType.DeliveryCustomerName:
                    return DoubleHelper.CmToPixcel(4.5);

                // Table and the detail columns such as ProductCode and Note fall through to 0 here
                // as well.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 帳票種別の仕様に沿ってコントロールを配置できるかを判定する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <param name="formType">帳票種別</param>
        /// <returns>帳票種別の仕様に沿っていればtrue、それ以外の場合はfalse</returns>
        public static bool CanPlaceable(this LayoutControlType controlType, FormType formType)
        {
            // Picks the list for formType, builds it if it is still empty, and answers with
            // List.Contains. For example, Table on FormType.Waybill builds the waybill list, finds
            // no Table and returns false, while Table on FormType.Quote returns true. An unknown
            // FormType throws, whereas an unlisted control type simply gives false.
            switch (formType)
            {
                case FormType.Quote:
                    // Count == 0 marks a list as not yet built. Each Initialize method adds
                    // entries, so once one has run the list is non-empty and this check skips
                    // rebuilding.
                    if (_quoteControlList.Count == 0) { InitializeQuoteControlList(); }
                    return _quoteControlList.Contains(controlType);

                case FormType.TotalQuote:
                    // FormNoStart, FormNoEnd, DetailSubject and DetailQuotePrice return true only
                    // for this form type.
                    if (_totalQuoteControlList.Count == 0) { InitializeTotalQuoteControlList(); }
                    return _totalQuoteControlList.Contains(controlType);

                case FormType.OrderAcknowledgment:
                    // DeliveryDestination is also allowed on SalesTicket and Total forms, and
                    // DeliveryDueDate on Order and SalesTicket forms, so neither is unique to this
                    // branch.
                    if (_orderAcknowledgmentControlList.Count == 0) { InitializeOrderAcknowledgmentControlList(); }
                    return _orderAcknowledgmentControlList.Contains(controlType);

                case FormType.Order:
                    // The DeliveryCustomer* types return true only here.
                    if (_orderControlList.Count == 0) { InitializeOrderControlList(); }
                    return _orderControlList.Contains(controlType);

                case FormType.Waybill:
                    // CustomerZip1 through CustomerZip7 return true only here, and Table returns
                    // false.
                    if (_waybillControlList.Count == 0) { InitializeWaybillControlList(); }
                    return _waybillControlList.Contains(controlType);

                case FormType.SalesTicket:
                    // CategoryCode, FormDivision, OwnCompayCode and CustomerCorporateCode return
                    // true only here.
                    if (_salesTicketControlList.Count == 0) { InitializeSalesTicketControlList(); }
                    return _salesTicketControlList.Contains(controlType);

                case FormType.Detailed:
                    // DetailFormDate, DetailSaleMoney and the billing customer pair return true
                    // only here.
                    if (_detailedControlList.Count == 0) { InitializeDetailedControlList(); }
                    return _detailedControlList.Contains(controlType);

                case FormType.Total:
                    // PageNum and the numbered tax-rate types return true only here.
                    if (_totalControlList.Count == 0) { InitializeTotalControlList(); }
                    return _totalControlList.Contains(controlType);

                case FormType.Reciept:
                    // The three receipt types return true only here.
                    if (_recieptControlList.Count == 0) { InitializeRecieptControlList(); }
                    return _recieptControlList.Contains(controlType);

                // A FormType without a list throws, so a new form type needs both a list field and
                // a branch here.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 見積書帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeQuoteControlList()
        {
            // The local alias points at the cached static list, so the additions fill the field
            // itself. Clearing first means a repeat call rebuilds the contents instead of
            // appending duplicates.
            var list = _quoteControlList;

            list.Clear();
            // Header fields come first. Insertion order has no effect on CanPlaceable, which only
            // tests membership.
            list.Add(LayoutControlType.Title);
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.FormNo);
            list.Add(LayoutControlType.Abstract);
            list.Add(LayoutControlType.QuoteSubject);
            list.Add(LayoutControlType.QuoteDeliveryDueDate);
            list.Add(LayoutControlType.QuoteDeliveryPlace);
            list.Add(LayoutControlType.QuoteDealProcess);
            list.Add(LayoutControlType.QuoteExpirationDate);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            list.Add(LayoutControlType.Total);
            list.Add(LayoutControlType.ConsumptionTax);
            list.Add(LayoutControlType.TotalWithoutTax);
            list.Add(LayoutControlType.SalesPersonSeals);
            
            // Table is followed by the detail column types this form offers.
            list.Add(LayoutControlType.Table);
            list.Add(LayoutControlType.ProductCode);
            list.Add(LayoutControlType.ProductName);
            list.Add(LayoutControlType.Unit);
            list.Add(LayoutControlType.Quantity);
            list.Add(LayoutControlType.Each);
            list.Add(LayoutControlType.Price);
            list.Add(LayoutControlType.DetailTaxClass);
            list.Add(LayoutControlType.DetailNumberOfCase);
            list.Add(LayoutControlType.DetailCase);
            list.Add(LayoutControlType.DetailModelNumber);
            list.Add(LayoutControlType.DetailColor);
            list.Add(LayoutControlType.DetailSize);
            list.Add(LayoutControlType.Note);

            // Shapes, static labels, the panel, the registration-number pair and NextPageLabel
            // finish the list.
            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.PageIndexLabel);
            list.Add(LayoutControlType.LeftAlignedPanel);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNoTitle);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNo);
            list.Add(LayoutControlType.NextPageLabel);
        }

        /// <summary>
        /// 明細見積付見積書帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeTotalQuoteControlList()
        {
            // Same alias-and-clear pattern as the Quote builder, filling the TotalQuote cache.
            var list = _totalQuoteControlList;

            list.Clear();
            list.Add(LayoutControlType.Title);
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            // The number range pair replaces FormNo on this form.
            list.Add(LayoutControlType.FormNoStart);
            list.Add(LayoutControlType.FormNoEnd);
            list.Add(LayoutControlType.QuoteDeliveryDueDate);
            list.Add(LayoutControlType.QuoteDeliveryPlace);
            list.Add(LayoutControlType.QuoteDealProcess);
            list.Add(LayoutControlType.QuoteExpirationDate);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            list.Add(LayoutControlType.Total);
            list.Add(LayoutControlType.ConsumptionTax);
            list.Add(LayoutControlType.TotalWithoutTax);
            list.Add(LayoutControlType.SalesPersonSeals);

            list.Add(LayoutControlType.Table);
            // The detail columns here are per-form summary values rather than product fields.
            list.Add(LayoutControlType.DetailFormNo);
            list.Add(LayoutControlType.DetailSubject);
            list.Add(LayoutControlType.DetailTotalWithoutTax);
            list.Add(LayoutControlType.DetailConsumptionTax);
            list.Add(LayoutControlType.DetailQuotePrice);

            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.PageIndexLabel);
            list.Add(LayoutControlType.LeftAlignedPanel);
            list.Add(LayoutControlType.NextPageLabel);
            // Note is added after the shapes, which is still enough for Contains to find it.
            list.Add(LayoutControlType.Note);
        }

        /// <summary>
        /// 注文請書帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeOrderAcknowledgmentControlList()
        {
            // Same alias-and-clear pattern, filling the OrderAcknowledgment cache.
            var list = _orderAcknowledgmentControlList;

            list.Clear();
            list.Add(LayoutControlType.Title);
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            // DeliveryDueDate and DeliveryDestination are the fields this form adds over the Quote
            // header set.
            list.Add(LayoutControlType.DeliveryDueDate);
            list.Add(LayoutControlType.FormNo);
            list.Add(LayoutControlType.Abstract);
            list.Add(LayoutControlType.DeliveryDestination);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            list.Add(LayoutControlType.Total);
            list.Add(LayoutControlType.ConsumptionTax);
            list.Add(LayoutControlType.TotalWithoutTax);
            list.Add(LayoutControlType.SalesPersonSeals);

            list.Add(LayoutControlType.Table);
            list.Add(LayoutControlType.ProductCode);
            list.Add(LayoutControlType.ProductName);
            list.Add(LayoutControlType.Unit);
            list.Add(LayoutControlType.Quantity);
            list.Add(LayoutControlType.Each);
            list.Add(LayoutControlType.Price);
            list.Add(LayoutControlType.DetailTaxClass);
            list.Add(LayoutControlType.DetailNumberOfCase);
            list.Add(LayoutControlType.DetailCase);
            list.Add(LayoutControlType.DetailModelNumber);
            list.Add(LayoutControlType.DetailColor);
            list.Add(LayoutControlType.DetailSize);
            list.Add(LayoutControlType.Note);

            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.PageIndexLabel);
            list.Add(LayoutControlType.LeftAlignedPanel);
            list.Add(LayoutControlType.NextPageLabel);
        }

        /// <summary>
        /// 受注伝票帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeOrderControlList()
        {
            // Same alias-and-clear pattern, filling the Order cache.
            var list = _orderControlList;

            list.Clear();
            list.Add(LayoutControlType.Title);
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.DeliveryDueDate);
            list.Add(LayoutControlType.FormNo);
            list.Add(LayoutControlType.Abstract);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            // The delivery customer block appears in no other list.
            list.Add(LayoutControlType.DeliveryCustomerCode);
            list.Add(LayoutControlType.DeliveryCustomerZip);
            list.Add(LayoutControlType.DeliveryCustomerAddress1);
            list.Add(LayoutControlType.DeliveryCustomerAddress2);
            list.Add(LayoutControlType.DeliveryCustomerName);
            list.Add(LayoutControlType.DeliveryCustomerContactPerson);
            list.Add(LayoutControlType.DeliveryCustomerTel);
            list.Add(LayoutControlType.DeliveryCustomerFax);
            // Total is the only money total added, ahead of the seal.
            list.Add(LayoutControlType.Total);
            list.Add(LayoutControlType.SalesPersonSeals);
            
            list.Add(LayoutControlType.Table);
            list.Add(LayoutControlType.ProductCode);
            list.Add(LayoutControlType.ProductName);
            list.Add(LayoutControlType.Unit);
            list.Add(LayoutControlType.Quantity);
            list.Add(LayoutControlType.Each);
            // DetailTaxClass is added before Price here, which changes nothing since only
            // membership counts.
            list.Add(LayoutControlType.DetailTaxClass);
            list.Add(LayoutControlType.Price);
            list.Add(LayoutControlType.DetailNumberOfCase);
            list.Add(LayoutControlType.DetailCase);
            list.Add(LayoutControlType.DetailModelNumber);
            list.Add(LayoutControlType.DetailColor);
            list.Add(LayoutControlType.DetailSize);
            list.Add(LayoutControlType.Note);

            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.PageIndexLabel);
            list.Add(LayoutControlType.LeftAlignedPanel);
            list.Add(LayoutControlType.NextPageLabel);
        }

        /// <summary>
        /// 納品書帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeWaybillControlList()
        {
            // Same alias-and-clear pattern, filling the Waybill cache.
            var list = _waybillControlList;

            list.Clear();
            // IssueDate is the only date type offered, and the list starts straight from it.
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            // The wider telephone variant and the single-digit zip boxes are added only to this
            // list.
            list.Add(LayoutControlType.CustomerTelForYamato);
            list.Add(LayoutControlType.CustomerZip1);
            list.Add(LayoutControlType.CustomerZip2);
            list.Add(LayoutControlType.CustomerZip3);
            list.Add(LayoutControlType.CustomerZip4);
            list.Add(LayoutControlType.CustomerZip5);
            list.Add(LayoutControlType.CustomerZip6);
            list.Add(LayoutControlType.CustomerZip7);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.SalesPersonSeals);

            // The list ends with drawing types and has no Table or PageIndexLabel, so detail
            // columns cannot be placed on this form.
            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.LeftAlignedPanel);
        }

        /// <summary>
        /// 納品伝票帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeSalesTicketControlList()
        {
            // Same alias-and-clear pattern, filling the SalesTicket cache.
            var list = _salesTicketControlList;

            list.Clear();
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.DeliveryDueDate);
            list.Add(LayoutControlType.FormNo);
            list.Add(LayoutControlType.Abstract);
            list.Add(LayoutControlType.DeliveryDestination);
            // CategoryCode, FormDivision and OwnCompayCode are added only here.
            list.Add(LayoutControlType.CategoryCode);
            list.Add(LayoutControlType.FormDivision);
            list.Add(LayoutControlType.OwnCompayCode);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCorporateCode);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            list.Add(LayoutControlType.Total);
            list.Add(LayoutControlType.ConsumptionTax);
            list.Add(LayoutControlType.TotalWithoutTax);
            list.Add(LayoutControlType.SalesPersonSeals);
            
            list.Add(LayoutControlType.Table);
            list.Add(LayoutControlType.ProductCode);
            list.Add(LayoutControlType.ProductName);
            list.Add(LayoutControlType.Unit);
            list.Add(LayoutControlType.Quantity);
            list.Add(LayoutControlType.Each);
            list.Add(LayoutControlType.Price);
            list.Add(LayoutControlType.DetailTaxClass);
            list.Add(LayoutControlType.DetailNumberOfCase);
            list.Add(LayoutControlType.DetailCase);
            list.Add(LayoutControlType.DetailModelNumber);
            list.Add(LayoutControlType.DetailColor);
            list.Add(LayoutControlType.DetailSize);
            list.Add(LayoutControlType.Note);

            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.PageIndexLabel);
            list.Add(LayoutControlType.LeftAlignedPanel);
            // DetailCategoryOnlyReturnedOrDiscount and the registration-number pair are added
            // after the drawing types.
            list.Add(LayoutControlType.DetailCategoryOnlyReturnedOrDiscount);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNoTitle);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNo);
        }

        /// <summary>
        /// 明細請求書帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeDetailedControlList()
        {
            // Same alias-and-clear pattern, filling the Detailed cache.
            var list = _detailedControlList;

            list.Clear();
            list.Add(LayoutControlType.Title);
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.FormNo);

            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            // The billing customer pair is added only to this list.
            list.Add(LayoutControlType.BillingCustomerCode);
            list.Add(LayoutControlType.BillingCustomerName);
            // ConsumptionTax is followed by the balance chain from PrevTotal to ThisTotal, and
            // there is no Total entry.
            list.Add(LayoutControlType.ConsumptionTax);
            list.Add(LayoutControlType.PrevTotal);
            list.Add(LayoutControlType.PaidMoney);
            list.Add(LayoutControlType.CarryOver);
            list.Add(LayoutControlType.ThisBuy);
            list.Add(LayoutControlType.ThisTotal);
            list.Add(LayoutControlType.SalesPersonSeals);
            
            list.Add(LayoutControlType.Table);
            // DetailFormDate leads the detail columns, which also include sale and paid amounts
            // and the tax symbol.
            list.Add(LayoutControlType.DetailFormDate);
            list.Add(LayoutControlType.DetailFormNo);
            list.Add(LayoutControlType.ProductCode);
            list.Add(LayoutControlType.ProductName);
            list.Add(LayoutControlType.Unit);
            list.Add(LayoutControlType.Quantity);
            list.Add(LayoutControlType.Each);
            list.Add(LayoutControlType.Price);
            list.Add(LayoutControlType.DetailSaleMoney);
            list.Add(LayoutControlType.DetailPaidMoney);
            list.Add(LayoutControlType.DetailTaxClass);
            list.Add(LayoutControlType.DetailTaxClassSimbol);
            list.Add(LayoutControlType.DetailNumberOfCase);
            list.Add(LayoutControlType.DetailCase);
            list.Add(LayoutControlType.DetailModelNumber);
            list.Add(LayoutControlType.DetailColor);
            list.Add(LayoutControlType.DetailSize);
            list.Add(LayoutControlType.Note);

            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.PageIndexLabel);
            list.Add(LayoutControlType.LeftAlignedPanel);
            list.Add(LayoutControlType.DetailCategoryOnlyReturnedOrDiscount);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNoTitle);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNo);
        }

        /// <summary>
        /// 合計請求書帳票に配置できるコントロールリストを初期化する
        /// </summary>
        private static void InitializeTotalControlList()
        {
            // Same alias-and-clear pattern, filling the Total cache.
            var list = _totalControlList;

            list.Clear();
            list.Add(LayoutControlType.FormDate);
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.FormNo);
            // DeliveryDestination is offered here alongside the header fields.
            list.Add(LayoutControlType.DeliveryDestination);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.OwnMailAddress);
            list.Add(LayoutControlType.OwnHomepage);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            list.Add(LayoutControlType.ConsumptionTax);
            list.Add(LayoutControlType.PrevTotal);
            list.Add(LayoutControlType.PaidMoney);
            list.Add(LayoutControlType.CarryOver);
            list.Add(LayoutControlType.ThisBuy);
            list.Add(LayoutControlType.ThisTotal);
            list.Add(LayoutControlType.SalesPersonSeals);

            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.LeftAlignedPanel);

            // PageNum and the numbered tax-rate titles and amounts are added only to this list.
            list.Add(LayoutControlType.PageNum);
            list.Add(LayoutControlType.TotalTitleByTax1);
            list.Add(LayoutControlType.TotalTitleByTax2);
            list.Add(LayoutControlType.ConsumptionTaxTitle1);
            list.Add(LayoutControlType.ConsumptionTaxTitle2);
            list.Add(LayoutControlType.TotalAmountByTax1);
            list.Add(LayoutControlType.TotalAmountByTax2);
            list.Add(LayoutControlType.ConsumptionTax1);
            list.Add(LayoutControlType.ConsumptionTax2);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNoTitle);
            list.Add(LayoutControlType.TekikakuSeikyushoTorokuNo);
        }

        /// <summary>
        /// 領収証帳票に配置できるコントロールリストを初期化する
        /// </summary>
        public static void InitializeRecieptControlList()
        {
            // Unlike the other builders this one is public, so code outside the class can call it.
            // Because it clears first, such a call rebuilds the same contents.
            var list = _recieptControlList;

            list.Clear();
            list.Add(LayoutControlType.IssueDate);
            list.Add(LayoutControlType.FormNo);
            list.Add(LayoutControlType.Abstract);
            list.Add(LayoutControlType.BusinessName);
            list.Add(LayoutControlType.OwnZip);
            list.Add(LayoutControlType.OwnAddress1);
            list.Add(LayoutControlType.OwnAddress2);
            list.Add(LayoutControlType.OwnTel);
            list.Add(LayoutControlType.OwnFax);
            list.Add(LayoutControlType.SalesPerson);
            list.Add(LayoutControlType.CustomerCode);
            list.Add(LayoutControlType.CustomerName);
            list.Add(LayoutControlType.CustomerZip);
            list.Add(LayoutControlType.CustomerAddress1);
            list.Add(LayoutControlType.CustomerAddress2);
            list.Add(LayoutControlType.CustomerTel);
            list.Add(LayoutControlType.CustomerFax);
            list.Add(LayoutControlType.CustomerDepartment);
            list.Add(LayoutControlType.CustomerPosition);
            list.Add(LayoutControlType.CustomerContactPerson);
            list.Add(LayoutControlType.CustomerTitle);
            // The receipt amount, included tax and copy label are added only here.
            list.Add(LayoutControlType.RecieptPrice);
            list.Add(LayoutControlType.RecieptIncludedTax);
            list.Add(LayoutControlType.RecieptCopyLabel);
            // Drawing types, the seal and the panel close the list, without Table or
            // PageIndexLabel.
            list.Add(LayoutControlType.Line);
            list.Add(LayoutControlType.Rectangle);
            list.Add(LayoutControlType.Image);
            list.Add(LayoutControlType.Label);
            list.Add(LayoutControlType.SalesPersonSeals);
            list.Add(LayoutControlType.LeftAlignedPanel);
        }


        /// <summary>
        /// ダミーデータを取得する
        /// </summary>
        /// <param name="controlType">レイアウトコントロール種別</param>
        /// <returns>ダミーデータ</returns>
        public static string ToDummyData(this LayoutControlType controlType)
        {
            // Returns preview text for bound fields. Types without a case, such as the shapes,
            // Label, PageIndexLabel, the free-entry boxes, GensenZeigaku, the receipt types,
            // PageNum, the tax-rate types, the registration-number pair and NextPageLabel, return
            // null rather than throwing, so callers must handle null.
            switch (controlType)
            {
                // Title previews as its own caption text.
                case LayoutControlType.Title:
                    return "タイトル";

                // The date-bound types return fixed slash-separated date literals. These are plain
                // strings, not parsed dates.
                case LayoutControlType.FormDate:
                    return "2011/05/15";

                case LayoutControlType.CutoffDate:
                    return "2011/09/05";

                case LayoutControlType.IssueDate:
                    return "2011/03/30";

                case LayoutControlType.DeliveryDueDate:
                    return "2011/10/30";

                // FormNo previews as a single digit, and FormNoStart and FormNoEnd give a
                // small-to-large pair so a range reads in order.
                case LayoutControlType.FormNo:
                    return "1";

                case LayoutControlType.FormNoStart:
                    return "55";

                case LayoutControlType.FormNoEnd:
                    return "654";

                case LayoutControlType.Abstract:
                    return "摘要";

                case LayoutControlType.QuoteSubject:
                    return "見積書件名";

                case LayoutControlType.QuoteDeliveryDueDate:
                    return "見積書納入期限";

                case LayoutControlType.QuoteDeliveryPlace:
                    return "見積書納入場所";

                case LayoutControlType.QuoteDealProcess:
                    return "見積書取引方法";

                case LayoutControlType.QuoteExpirationDate:
                    return "見積書有効期限";

                case LayoutControlType.DeliveryDestination:
                    return "納入先名";

                case LayoutControlType.CategoryCode:
                    return "分類コード";

                case LayoutControlType.FormDivision:
                    return "伝票区分";

                case LayoutControlType.OwnCompayCode:
                    // The sample for OwnCompayCode is shorter than its caption in ToDisplayString.
                    return "自社コード";

                case LayoutControlType.BusinessName:
                    return "自社名";

                // Several types, such as OwnZip, OwnTel and CustomerCode, preview as the member's
                // own English name rather than Japanese text.
                case LayoutControlType.OwnZip:
                    return "OwnZip";

                case LayoutControlType.OwnAddress1:
                    return "自社住所1";

                case LayoutControlType.OwnAddress2:
                    return "自社住所2";

                case LayoutControlType.OwnTel:
                    return "OwnTel";

                case LayoutControlType.OwnFax:
                    return "OwnFax";

                case LayoutControlType.SalesPerson:
                    return "自社担当者";

                case LayoutControlType.OwnMailAddress:
                    return "OwnMailAddress";

                case LayoutControlType.OwnHomepage:
                    return "OwnHomepage";

                case LayoutControlType.CustomerCorporateCode:
                    return "CustomerCorporateCode";

                case LayoutControlType.CustomerCode:
                    return "CustomerCode";

                case LayoutControlType.CustomerName:
                    // The customer samples use the 得意先 prefix while the captions in
                    // ToDisplayString use 取引先.
                    return "得意先名";

                case LayoutControlType.CustomerZip:
                    return "CustomerZip";

                case LayoutControlType.CustomerAddress1:
                    return "得意先住所1";

                case LayoutControlType.CustomerAddress2:
                    return "得意先住所2";

                case LayoutControlType.CustomerTel:
                    return "CustomerTel";

                case LayoutControlType.CustomerTelForYamato:
                    return "CustomerTelForYamato";

                case LayoutControlType.CustomerFax:
                    return "CustomerFax";

                case LayoutControlType.CustomerDepartment:
                    return "得意先担当者部署";

                case LayoutControlType.CustomerPosition:
                    return "得意先担当者役職";

                case LayoutControlType.CustomerContactPerson:
                    return "得意先担当者";

                case LayoutControlType.CustomerTitle:
                    return "得意先担当者敬称";

                case LayoutControlType.BillingCustomerCode:
                    return "BillingCustomerCode";

                case LayoutControlType.BillingCustomerName:
                    return "請求先名";

                // Each of CustomerZip1 through CustomerZip7 returns its own position number, so
                // the seven digit boxes placed left to right preview as 1234567.
                case LayoutControlType.CustomerZip1:
                    return "1";

                case LayoutControlType.CustomerZip2:
                    return "2";

                case LayoutControlType.CustomerZip3:
                    return "3";

                case LayoutControlType.CustomerZip4:
                    return "4";

                case LayoutControlType.CustomerZip5:
                    return "5";

                case LayoutControlType.CustomerZip6:
                    return "6";

                case LayoutControlType.CustomerZip7:
                    return "7";

                case LayoutControlType.DeliveryCustomerCode:
                    return "DeliveryCustomerCode";

                case LayoutControlType.DeliveryCustomerZip:
                    return "DeliveryCustomerZip";

                case LayoutControlType.DeliveryCustomerAddress1:
                    return "発送先住所1";

                case LayoutControlType.DeliveryCustomerAddress2:
                    return "発送先住所2";

                case LayoutControlType.DeliveryCustomerName:
                    return "発送先名称";

                case LayoutControlType.DeliveryCustomerContactPerson:
                    return "発送先担当者";

                case LayoutControlType.DeliveryCustomerTel:
                    return "DeliveryCustomerTel";

                case LayoutControlType.DeliveryCustomerFax:
                    return "DeliveryCustomerFax";

                // Total previews as a twelve-digit string of nines, the longest numeric sample in
                // this method.
                case LayoutControlType.Total:
                    return "999999999999";
                   
                // The money samples are independent literals. For example, PrevTotal, PaidMoney
                // and CarryOver do not add up to ThisTotal.
                case LayoutControlType.ConsumptionTax:
                    return "65465";

                case LayoutControlType.TotalWithoutTax:
                    return "5468684";

                case LayoutControlType.PrevTotal:
                    return "4654";

                case LayoutControlType.PaidMoney:
                    return "26546";

                case LayoutControlType.CarryOver:
                    return "56456";

                case LayoutControlType.ThisBuy:
                    return "5420";

                case LayoutControlType.ThisTotal:
                    return "54873";

                // The detail date sample is a separate literal from the header FormDate sample.
                case LayoutControlType.DetailFormDate:
                    return "2011/12/21";

                case LayoutControlType.DetailFormNo:
                    return "1";

                case LayoutControlType.ProductCode:
                    return "ProductCode";

                case LayoutControlType.ProductName:
                    return "商品名";

                case LayoutControlType.Unit:
                    return "単位";

                // Quantity 12 times Each 6548 is 78576, not the Price sample 564213. The detail
                // numbers are not derived from one another either.
                case LayoutControlType.Quantity:
                    return "12";

                case LayoutControlType.Each:
                    return "6548";

                case LayoutControlType.Price:
                    return "564213";

                case LayoutControlType.DetailSaleMoney:
                    return "54868";

                case LayoutControlType.DetailPaidMoney:
                    return "564745";

                case LayoutControlType.DetailTaxClass:
                    return "課税区分";

                case LayoutControlType.DetailTaxClassSimbol:
                    // The tax-class symbol previews as a single asterisk.
                    return "*";

                case LayoutControlType.DetailNumberOfCase:
                    return "65498";

                case LayoutControlType.DetailCase:
                    return "12";

                case LayoutControlType.DetailModelNumber:
                    return "規格・型番";

                case LayoutControlType.DetailColor:
                    return "色";

                case LayoutControlType.DetailSize:
                    return "サイズ";

                case LayoutControlType.Note:
                    return "備考";

                case LayoutControlType.DetailSubject:
                    return "件名";

                case LayoutControlType.DetailTotalWithoutTax:
                    return "56487";

                case LayoutControlType.DetailConsumptionTax:
                    return "89873";

                case LayoutControlType.DetailQuotePrice:
                    return "687963";

                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    return "内訳";

                // An unlisted type gives null, unlike ToTooltipText, which gives an empty string.
                default:
                    return null;
            }
        }
    }
}
