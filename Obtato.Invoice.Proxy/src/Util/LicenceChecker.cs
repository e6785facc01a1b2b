/*
 * Checks whether a user's business data list holds an entry of the given type that also carries a
 * licence with the given code.
 */
using Obtato.Invoice.Proxy.DataDef.Classes;

namespace Obtato.Invoice.Proxy.Util
{
    internal class LicenceChecker
    {
        /// <summary>
        /// ライセンスデータがあるか
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="bnsDataType"></param>
        /// <param name="licenceCode"></param>
        /// <returns></returns>
        public static bool HaveLicenceUserBnsData(UInfoAR userInfo, string bnsDataType, int licenceCode)
        {
            // Both levels use List.Exists, so an empty list at either level yields false.
            return userInfo.UserBnsDataList.Exists(bnsData => bnsData.BnsDataType == bnsDataType && bnsData.LicenceList.Exists(license => license.LicenceCode == licenceCode));
        }
    }
}
