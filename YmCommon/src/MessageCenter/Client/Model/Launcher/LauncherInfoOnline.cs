/*
 * Turns online service entries into launcher entries, one per entry. Each is built from the
 * entry's product item, with the entry's service URL stored as ProductUrl. The constructor is
 * private, so LoadFromRegistry is the only way to create one.
 */
using System.Collections.Generic;

namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// オンライン用製品起動情報
    /// </summary>
    class LauncherInfoOnline : LauncherInfo
    {
        /// <summary>
        /// プロダクトURL
        /// </summary>
        public string ProductUrl { get; protected set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private LauncherInfoOnline(ProductInfoItem productInfoItem) : base(productInfoItem)
        {
        }

        /// <summary>
        /// プロダクトパス格納
        /// </summary>
        public override string ProductPath { get; protected set; }

        /// <summary>
        /// マニュアルパス格納
        /// </summary>
        public override string ManualPath { get; protected set; }

        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="osinfolist"></param>
        /// <returns></returns>
        public static IEnumerable<LauncherInfo> LoadFromRegistry(List<OnlineServiceInfo> osinfolist)
        {
            List<LauncherInfo> rtnInfoList = new List<LauncherInfo>();

            // A null list throws here, at the foreach, before anything is built.
            foreach (OnlineServiceInfo info in osinfolist)
            {
                LauncherInfoOnline rtnInfo = new LauncherInfoOnline(info.InfoItem);
                // ProductUrl has a protected setter, but this static method of the same class can
                // still assign it.
                rtnInfo.ProductUrl = info.ServiceUrl;
                rtnInfoList.Add(rtnInfo);
            }

            // An empty input gives null, not an empty sequence, so callers must check for null.
            return rtnInfoList.Count > 0 ? rtnInfoList : null;
        }
    }
}
