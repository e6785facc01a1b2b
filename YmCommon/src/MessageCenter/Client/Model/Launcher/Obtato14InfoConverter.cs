/*
 * Builds generation 14 ProductInfoItem records, which GuidTable does not hold, from a category
 * string and a numeric module ID.
 */
using System;

namespace Obtato.MessageCenter.Client.Model.Launcher
{
    static class Obtato14InfoConverter
    {
        /// <summary>
        /// These are the five categories Convert has a case for.
        /// </summary>
        public static readonly string[] Obtato14CategoryTable =
            {
                "Kaikei20",
                "Hanbai17",
                "Kyuyo17",
                "Kokyaku8",
                "Seikyu14"
            };

        /// <summary>
        /// Returns a new item on each call, with no FAQ codes. A null or unlisted category matches
        /// no case and returns null.
        /// </summary>
        public static ProductInfoItem Convert(string category, long moduleID)
        {
            // Integer division drops the last six digits. moduleID 1206123456 gives productCode
            // 1206 and releaseNo 6, so Kaikei20 names it 弥生会計 14, while 1200123456 gives releaseNo
            // 0 and やよいの青色申告 14.
            var productCode = (int)(moduleID / 1000000);
            var releaseNo = productCode % 10;
            switch (category)
            {
                case "Kaikei20":
                    if (releaseNo == 0)
                    {
                        return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "やよいの青色申告 14", null);
                    }

                    return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "弥生会計 14", null);
                case "Hanbai17":
                    return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "弥生販売 14", null);
                case "Kyuyo17":
                    if (releaseNo == 0)
                    {
                        return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "やよいの給与計算 14", null);
                    }

                    return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "弥生給与 14", null);

                case "Kokyaku8":
                    return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "やよいの顧客管理 14", null);
                case "Seikyu14":
                    return new ProductInfoItem(productCode, ObtatoGeneration.Obtato14, category, "やよいの見積・納品・請求書 14", null);
            }
            return null;
        }
    }
}
