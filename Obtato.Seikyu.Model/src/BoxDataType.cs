namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 箱のデータ種別を表す列挙型
    /// </summary>
    public enum BoxDataType
    {
        /// <summary>
        /// フォームの項目
        /// </summary>
        DataItem,

        /// <summary>
        /// 固定された項目
        /// </summary>
        FixedItem,
    }
}
