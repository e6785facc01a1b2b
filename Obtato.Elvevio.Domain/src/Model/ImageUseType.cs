namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Whether a picture is used as a seal or as a plain image.
    /// </summary>
    public enum ImageUseType
    {
        /// <summary>
        /// 印鑑として使用する場合
        /// </summary>
        Mark,

        /// <summary>
        /// 画像として使用する場合
        /// </summary>
        Image,
	}
}
