namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// デフォルトの取引先CSVカラム。
    /// </summary>
    public enum DefaultCustomerCsvColumns
    {
        /// <summary>
        /// 顧客ID
        /// </summary>
        CustomerID,

        /// <summary>
        /// 取引先コード
        /// </summary>
        CustomerCode,
        
        /// <summary>
        /// 取引先名
        /// </summary>
        CustomerName,

        /// <summary>
        /// 取引先名（カナ）
        /// </summary>
        CustomerNameKana,
        
        /// <summary>
        /// 郵便番号 
        /// </summary>
        CustomerZip,
        
        /// <summary>
        /// 住所1
        /// </summary>
        CustomerAddress1,
        
        /// <summary>
        /// 住所2
        /// </summary>
        CustomerAddress2,

        /// <summary>
        /// 電話番号
        /// </summary>
        CustomerTel,

        /// <summary>
        /// FAX番号
        /// </summary>
        CustomerFax,

        /// <summary>
        /// 部署
        /// </summary>
        CustomerDepartment,

        /// <summary>
        /// 役職
        /// </summary>
        CustomerPosition,

        /// <summary>
        /// 営業担当者
        /// </summary>
        CustomerSalesPeople,

        /// <summary>
        /// 敬称（デフォルトでは「様」か「御中」しか設定されない）
        /// </summary>
        CustomerTitle,

        /// <summary>
        /// メモ
        /// </summary>
        CustomerMemo,
    }
}
