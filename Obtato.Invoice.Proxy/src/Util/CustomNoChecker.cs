/*
 * Decides whether IsValid accepts a customer number for the user held in a UInfoAR. Users whose
 * BnsInfo.AdvInfo is non-empty pass outright. Others pass only if UserBnsDataList holds a
 * "dt_hanbai" entry with at least one contract that has an AccountNum and an enabled support
 * status.
 */
using Obtato.Invoice.Proxy.Const;
using Obtato.Invoice.Proxy.DataDef.Classes;

namespace Obtato.Invoice.Proxy.Util
{
    /// <summary>
    /// お客様番号が有効かをチェックする
    /// </summary>
    class CustomNoChecker
    {
        /// <summary>
        /// ユーザー情報
        /// </summary>
        readonly UInfoAR _UertInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="uInfoAR"></param>
        public CustomNoChecker(UInfoAR uInfoAR)
        {
            _UertInfo = uInfoAR;
        }

        /// <summary>
        /// お客様番号が有効かどうか
        /// </summary>
        public bool IsValid(string customNo)
        {
            // Short-circuits: when IsEndUser is false, the contract list is never read. The
            // customNo argument is only passed on to IsExistUserBnsDataList.
            return !IsEndUser() || IsExistUserBnsDataList(customNo);
        }

        /// <summary>
        /// 認証ユーザーがエンドユーザーかどうか
        /// </summary>
        bool IsEndUser()
        {
            // オンラインCD発行の有無を確認
            return string.IsNullOrEmpty(_UertInfo.BnsInfo.AdvInfo);
        }

        /// <summary>
        /// UserBnsDataListにdt_hanbaiをもち、且つ、お客様番号が記録された有効な契約情報を持っているかどうか
        /// </summary>
        bool IsExistUserBnsDataList(string customNo)
        {
            //UserBnsDataListにdt_hanbaiを持つかどうか
            return _UertInfo.UserBnsDataList.Exists(c => c.BnsDataType == "dt_hanbai"
                                                         && c.ContractInfoList.Exists(d => //dt_hanbaiを持つ場合は、契約情報はひとつ
                                                         {
                                                             //お客様番号が記録されているか
                                                             if (string.IsNullOrEmpty(d.AccountNum))
                                                             {
                                                                 // A contract whose AccountNum is null or empty never
                                                                 // counts.
                                                                 return false;
                                                             }

                                                             //有効期限が切れている契約情報 or BCCMかBCCUでない契約情報は無視(意味のない情報？）
                                                             if (d.SupportStatus != InvoiceConst.SupportStatus.Enable)
                                                             {
                                                                 // Only InvoiceConst.SupportStatus.Enable counts; any
                                                                 // other status is skipped.
                                                                 return false;
                                                             }

                                                             // One qualifying contract in one dt_hanbai entry is
                                                             // enough for the outer Exists to return true.
                                                             return true;
                                                         })
            );
        }
    }
}
