/*
 * Holds one online service entry: the service id and menu id used for lookup, the service URL, the
 * related product id, and the product item that launcher entries are built from.
 */
namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// オンラインサービス情報を定義するクラス
    /// </summary>
    internal class OnlineServiceInfo
    {
        /// <summary>
        /// サービスID
        /// </summary>
        public string ServiceId { get; set; }

        /// <summary>
        /// サービスメニューID
        /// </summary>
        public string ServiceMenuId { get; set; }

        /// <summary>
        /// サービスURL
        /// </summary>
        public string ServiceUrl { get; set; }

        /// <summary>
        /// 製品起動情報クラス「オンライン」で使用
        /// 製品起動情報の定義
        /// </summary>
        internal ProductInfoItem InfoItem { get; set; }
        /// <summary>
        /// 関連プロダクトID
        /// </summary>
        public int RelatedProductId { get; set; }
        /// <summary>
        /// Stores the five values as given, with no checks. Whether serviceMenuId is empty decides
        /// which lookup table the entry goes into.
        /// </summary>
        internal OnlineServiceInfo(int relatedProductId, string serviceId, string serviceMenuId, string serviceUrl, ProductInfoItem infoItem)
        {
            this.RelatedProductId = relatedProductId;
            this.ServiceId = serviceId;
            this.ServiceMenuId = serviceMenuId;
            this.ServiceUrl = serviceUrl;
            this.InfoItem = infoItem;
        }
    }
}
