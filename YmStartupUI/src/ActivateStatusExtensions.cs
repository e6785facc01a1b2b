/*
 * Maps each ActivateStatus to three independent results: the startup code returned to the product,
 * whether licence deactivation is allowed, and the label shown in the version dialog. Each switch
 * ends in a default, so a status missing from a switch becomes NotActivatedAndNotTrial, not
 * deactivatable, and label null.
 */
using Obtato.YmActivate.Wizard.Model;
using Obtato.YmCommon.BizLogic.Activation;

namespace Obtato.YmActivate
{
    /// <summary>
    /// What a licence state means for starting, deauthorising and showing the product.
    /// </summary>
    public static class ActivateStatusExtensions
    {
        /// <summary>
        /// A product waiting for deauthorisation or only partly activated still starts as
        /// activated.
        /// </summary>
        public static ProductStartupStatus ToProductStartupStatus(this ActivateStatus status)
        {
            switch (status)
            {
                case ActivateStatus.Activated:
                case ActivateStatus.ActivatedWaitForDeauth:
                case ActivateStatus.PartialActivated:
                case ActivateStatus.LEDisabled:
                    return ProductStartupStatus.Activate;
                case ActivateStatus.Evaluation:
                    return ProductStartupStatus.Trial;
                // Error maps to -1, the same number the proxy's ActivateInfo documents for an
                // error.
                case ActivateStatus.Error:
                    return ProductStartupStatus.Error;
                // This covers EvalEnd, DateExpired, DateExpredAndInactive, WaitForDeauth,
                // EvalEndWaitForDeauth and Deauthed, which all give 2.
                default:
                    return ProductStartupStatus.NotActivatedAndNotTrial;
            }
        }

        /// <summary>
        /// Only a product holding a licence can give it back.
        /// </summary>
        public static bool CanExecLicenseDeactivate(this ActivateStatus status)
        {
            switch (status)
            {
                case ActivateStatus.Activated:
                case ActivateStatus.PartialActivated:
                case ActivateStatus.LEDisabled:
                // DateExpired can give the licence back even though it starts the product as
                // NotActivatedAndNotTrial.
                case ActivateStatus.DateExpired:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Text for the version dialog; null when there is no licence state to show.
        /// </summary>
        public static string ToStatusString(this ActivateStatus status)
        {
            switch (status)
            {
                case ActivateStatus.Activated:
                case ActivateStatus.LEDisabled:
                    return "認証済み";
                case ActivateStatus.PartialActivated:
                    return "一部認証済み";
                case ActivateStatus.Evaluation:
                    return "体験版";
                case ActivateStatus.EvalEnd:
                    return "体験期間終了";
                case ActivateStatus.DateExpired:
                // Both expired states share one label, and LEDisabled above shares the label of
                // Activated.
                case ActivateStatus.DateExpredAndInactive:
                    return "契約期間終了";
                case ActivateStatus.ActivatedWaitForDeauth:
                case ActivateStatus.WaitForDeauth:
                case ActivateStatus.EvalEndWaitForDeauth:
                    return "認証解除待ち";
                case ActivateStatus.Deauthed:
                    return "認証解除済み";
                case ActivateStatus.Error:
                    return "エラー";
                // Callers must handle null, which is returned for any status not listed here.
                default:
                    return null;
            }
        }
    }
}
