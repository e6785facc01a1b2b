/*
 * Names each kind of element a form layout can hold: ten generic controls first, then the form
 * fields a layout element can show. No member has an explicit value, so StringTextBox is 0 and
 * QuoteExpirationDate is 69; inserting a member anywhere but the end shifts every number after it.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// レイアウト要素の種別を表す列挙型
    /// </summary>
    public enum LayoutControlType
    {
        /// <summary>
        /// 文字列テキストボックス
        /// </summary>
        StringTextBox,

        /// <summary>
        /// 数値テキストボックス
        /// </summary>
        NumTextBox,

        /// <summary>
        /// 日付テキストボックス
        /// </summary>
        DateTextBox,

        /// <summary>
        /// 線
        /// </summary>
        Line,

        /// <summary>
        /// ラベル
        /// </summary>
        Label,

        /// <summary>
        /// 矩形
        /// </summary>
        Rectangle,

        /// <summary>
        /// 表
        /// </summary>
        Table,
        
        /// <summary>
        /// ページ番号
        /// </summary>
        PageIndexLabel,

        /// <summary>
        /// 画像
        /// </summary>
        Image,

        /// <summary>
        /// 左詰めパネル
        /// </summary>
        LeftAlignedPanel,

        // 以下、請求書の項目

        DetailFormDate,
        /// <summary>
        /// The field members begin one line above, at DetailFormDate (10), right after the generic
        /// controls at 0 to 9; DetailFormNo is 11.
        /// </summary>
        DetailFormNo,
        ProductCode,
        ProductName,
        Unit,
        Quantity,
        Each,
        Price,
        Note,
        TaxTypeString,
        FormDate,
        FormNo,
        Abstract,
        BusinessName,
        OwnZip,
        OwnAddress1,
        OwnAddress2,
        OwnTel,
        OwnFax,
        BusinessNumber,
        BusinessNumberTitle,
        BankName,
        BankKana,
        BankCode,
        BranchName,
        BranchKana,
        BranchCode,
        AccountType,
        AccountNumber,
        AccountName,
        AccountKana,
        SalesPerson,
        SalesPersonSeals,
        CustomerCode,
        CustomerName,
        CustomerZip,
        CustomerAddress1,
        CustomerAddress2,
        CustomerTel,
        CustomerFax,
        CustomerPosition,
        CustomerDepartment,
        CustomerContactPerson,
        CustomerTitle,

        /// <summary>
        /// Total through TotalWithoutTax take the values 54 to 57.
        /// </summary>
        Total,
        ConsumptionTax,
        GensenZeigaku,
        TotalWithoutTax,

        /// <summary>
        /// RecieptPrice and RecieptIncludedTax are 58 and 59.
        /// </summary>
        RecieptPrice,
        RecieptIncludedTax,

        /// <summary>
        /// PrevTotal through ThisTotal take the values 60 to 64.
        /// </summary>
        PrevTotal,
        PaidMoney,
        CarryOver,
        ThisBuy,
        ThisTotal,

        /// <summary>
        /// The Quote fields take 65 to 69, and QuoteExpirationDate is the last member.
        /// </summary>
        QuoteSubject,
        QuoteDeliveryDueDate,
        QuoteDealProcess,
        QuoteDeliveryPlace,
        QuoteExpirationDate,
    }
}
