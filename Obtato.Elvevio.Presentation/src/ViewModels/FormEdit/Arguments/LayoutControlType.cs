namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
    /// <summary>
    /// レイアウトコントロールの種類
    /// 追加する場合は、入力データも確認すること！
    /// </summary>
    public enum LayoutControlType
    {

        /// <summary>
        /// 文字列
        /// </summary>
        StringTextBox,

        /// <summary>
        /// 数値
        /// </summary>
        NumTextBox,

        /// <summary>
        /// 日付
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
        /// テーブル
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
        /// パネル
        /// </summary>
        LeftAlignedPanel,

        /// <summary>
        /// 売上日
        /// </summary>
        DetailFormDate,

        /// <summary>
        /// 売上番号
        /// </summary>
        DetailFormNo,

        /// <summary>
        /// 型番
        /// </summary>
        ProductCode,

        /// <summary>
        /// 商品名
        /// </summary>
        ProductName,

        /// <summary>
        /// 単位
        /// </summary>
        Unit,

        /// <summary>
        /// 数量
        /// </summary>
        Quantity,

        /// <summary>
        /// 売価
        /// </summary>
        Each,

        /// <summary>
        /// 金額
        /// </summary>
        Price,

        /// <summary>
        /// 備考
        /// </summary>
        Note,

        /// <summary>
        /// 売上日
        /// </summary>
        FormDate,

        /// <summary>
        /// 売上番号
        /// </summary>
        FormNo,

        /// <summary>
        /// 摘要
        /// </summary>
        Abstract,

        /// <summary>
        /// 自社名
        /// </summary>
        BusinessName,

        /// <summary>
        /// 自社郵便番号
        /// </summary>
        OwnZip,

        /// <summary>
        /// 自社住所1
        /// </summary>
        OwnAddress1,

        /// <summary>
        /// 自社住所2
        /// </summary>
        OwnAddress2,

        /// <summary>
        /// 自社電話番号
        /// </summary>
        OwnTel,

        /// <summary>
        /// 自社FAX番号
        /// </summary>
        OwnFax,

        /// <summary>
        /// 印影を除く担当者名
        /// </summary>
        SalesPerson,

        /// <summary>
        /// 印影を含む担当者名
        /// </summary>
        SalesPersonSeals,

        /// <summary>
        /// 取引先コード
        /// </summary>
        CustomerCode,

        /// <summary>
        /// 取引先名称
        /// </summary>
        CustomerName,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip,

        /// <summary>
        /// 取引先住所1
        /// </summary>
        CustomerAddress1,

        /// <summary>
        /// 取引先住所2
        /// </summary>
        CustomerAddress2,

        /// <summary>
        /// 取引先電話
        /// </summary>
        CustomerTel,

        /// <summary>
        /// 取引先FAX
        /// </summary>
        CustomerFax,

        /// <summary>
        /// 取引先役職
        /// </summary>
        CustomerPosition,

        /// <summary>
        /// 取引先部署
        /// </summary>
        CustomerDepartment,

        /// <summary>
        /// 取引先担当者名
        /// </summary>
        CustomerContactPerson,

        /// <summary>
        /// 取引先敬称
        /// </summary>
        CustomerTitle,

        /// <summary>
        /// 小計金額
        /// </summary>
        Total,

        /// <summary>
        /// 消費税額
        /// </summary>
        ConsumptionTax,


        /// <summary>
        /// 源泉税
        /// </summary>
        GensenZeigaku,

        /// <summary>
        /// 小計金額(税込)
        /// </summary>
        TotalWithoutTax,

        /// <summary>
        /// 受領金額
        /// </summary>
        RecieptPrice,

        /// <summary>
        /// 受領金額(税込)
        /// </summary>
        RecieptIncludedTax,

        /// <summary>
        /// 『領収書』『Reciept』表記ラベル
        /// </summary>
        RecieptCopyLabel,

        /// <summary>
        /// 前回ご請求額
        /// </summary>
        PrevTotal,

        /// <summary>
        /// 当月入金額
        /// </summary>
        PaidMoney,

        /// <summary>
        /// 繰越額
        /// </summary>
        CarryOver,

        /// <summary>
        /// 本日ご購入額
        /// </summary>
        ThisBuy,

        /// <summary>
        /// 本日ご請求額
        /// </summary>
        ThisTotal,

        /// <summary>
        /// 件名
        /// </summary>
        QuoteSubject,

        /// <summary>
        /// 納期
        /// </summary>
        QuoteDeliveryDueDate,

        /// <summary>
        /// 取引条件
        /// </summary>
        QuoteDealProcess,

        /// <summary>
        /// 納品場所
        /// </summary>
        QuoteDeliveryPlace,

        /// <summary>
        /// 御見積有効期日
        /// </summary>
        QuoteExpirationDate,

        /// <summary>
        /// 伝票の種類
        /// </summary>
        Title,

        /// <summary>
        /// 締切日
        /// </summary>
        CutoffDate,

        /// <summary>
        /// 売上日
        /// </summary>
        IssueDate,

        /// <summary>
        /// 納品日
        /// </summary>
        DeliveryDueDate,

        /// <summary>
        /// 売上番号(開始)
        /// </summary>
        FormNoStart,


        /// <summary>
        /// 売上番号(終了)
        /// </summary>
        FormNoEnd,

        /// <summary>
        /// 納入先
        /// </summary>
        DeliveryDestination,

        /// <summary>
        /// 分類コード
        /// </summary>
        CategoryCode,

        /// <summary>
        /// 伝票区分
        /// </summary>
        FormDivision,

        /// <summary>
        /// 自社事業所コード
        /// </summary>
        OwnCompayCode,

        /// <summary>
        /// 自社メールアドレス
        /// </summary>
        OwnMailAddress,

        /// <summary>
        /// 自社ホームページ
        /// </summary>
        OwnHomepage,

        /// <summary>
        /// 請求先法人番号
        /// </summary>
        CustomerCorporateCode,

        /// <summary>
        /// 請求先取引先コード
        /// </summary>
        BillingCustomerCode,

        /// <summary>
        /// 請求先取引先名称
        /// </summary>
        BillingCustomerName,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip1,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip2,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip3,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip4,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip5,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip6,

        /// <summary>
        /// 取引先郵便番号
        /// </summary>
        CustomerZip7,

        /// <summary>
        /// 納入先取引先コード
        /// </summary>
        DeliveryCustomerCode,

        /// <summary>
        /// 納入先取引先郵便番号
        /// </summary>
        DeliveryCustomerZip,

        /// <summary>
        /// 納入先取引先住所1
        /// </summary>
        DeliveryCustomerAddress1,

        /// <summary>
        /// 納入先取引先住所2
        /// </summary>
        DeliveryCustomerAddress2,

        /// <summary>
        /// 納入先取引先名称
        /// </summary>
        DeliveryCustomerName,

        /// <summary>
        /// 納入先取引先担当者
        /// </summary>
        DeliveryCustomerContactPerson,

        /// <summary>
        /// 納入先電話
        /// </summary>
        DeliveryCustomerTel,

        /// <summary>
        /// 納入先FAX
        /// </summary>
        DeliveryCustomerFax,

        /// <summary>
        /// 売渡金額
        /// </summary>
        DetailSaleMoney,

        /// <summary>
        /// 支払金額
        /// </summary>
        DetailPaidMoney,

        /// <summary>
        /// 課税区分
        /// </summary>
        DetailTaxClass,

        /// <summary>
        /// 課税区分記号
        /// </summary>
        DetailTaxClassSimbol,

        /// <summary>
        /// 個数
        /// </summary>
        DetailNumberOfCase,

        /// <summary>
        /// ケース
        /// </summary>
        DetailCase,

        /// <summary>
        /// 型番
        /// </summary>
        DetailModelNumber,

        /// <summary>
        /// 色
        /// </summary>
        DetailColor,

        /// <summary>
        /// サイズ
        /// </summary>
        DetailSize,

        /// <summary>
        /// 件名フリー欄
        /// </summary>
        DetailSubject,

        /// <summary>
        /// 金額（税抜）
        /// </summary>
        DetailTotalWithoutTax,

        /// <summary>
        /// 消費税額
        /// </summary>
        DetailConsumptionTax,

        /// <summary>
        /// お見積もり金額
        /// </summary>
        DetailQuotePrice,

        /// <summary>
        /// 返品・値引区分
        /// </summary>
        DetailCategoryOnlyReturnedOrDiscount, 

        /// <summary>
        /// ヤマト用取引先電話
        /// </summary>
        CustomerTelForYamato,

        /// <summary>
        /// ページ番号
        /// </summary>
        PageNum,

        /// <summary>
        /// 消費税10％対象合計金額の計算式表示
        /// </summary>
        TotalTitleByTax1,

        /// <summary>
        /// 消費税8％対象合計金額の計算式表示
        /// </summary>
        TotalTitleByTax2,

        /// <summary>
        /// 10％消費税額の計算式表示
        /// </summary>
        ConsumptionTaxTitle1,

        /// <summary>
        /// 8％消費税額の計算式表示
        /// </summary>
        ConsumptionTaxTitle2,

        /// <summary>
        /// 消費税10％対象合計金額の計算式値
        /// </summary>
        TotalAmountByTax1,

        /// <summary>
        /// 消費税8％対象合計金額の計算式値
        /// </summary>
        TotalAmountByTax2,

        /// <summary>
        /// 10％消費税額の計算式値
        /// </summary>
        ConsumptionTax1,

        /// <summary>
        /// 8％消費税額の計算式値
        /// </summary>
        ConsumptionTax2,

        /// <summary>
        /// 適格請求書登録番号表記
        /// </summary>
        TekikakuSeikyushoTorokuNoTitle,

        /// <summary>
        /// 適格請求書登録番号
        /// </summary>
        TekikakuSeikyushoTorokuNo,

         /// <summary>
        /// 次ページラベル
        /// </summary>
        NextPageLabel
    }
}
