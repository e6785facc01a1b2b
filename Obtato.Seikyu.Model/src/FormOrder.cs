namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 請求データのお気に入りの並び順
    /// </summary>
    public enum FormOrder
    {
        /// <summary>
        /// 日付
        /// </summary>
        FormDate,

        /// <summary>
        /// 更新日時
        /// </summary>
        DateUpdated,

        /// <summary>
        /// 登録日時
        /// </summary>
        DateCreated,
    }
}
