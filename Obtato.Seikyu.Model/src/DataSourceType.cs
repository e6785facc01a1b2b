namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// データソース種別を表す列挙型
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// 保存されているデータの参照
        /// </summary>
        Data,

        /// <summary>
        /// 帳票テンプレートの参照
        /// </summary>
        FormTemplate,
    }
}
