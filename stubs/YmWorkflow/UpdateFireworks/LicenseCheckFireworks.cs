// Stand-in for the licence server's periodic check (host): it always refuses, so the licence is never
// renewed or extended; the refusal is reported as a warning.
using Obtato.YmCommon.Def;
using Obtato.YmWorkflow.Transaction;

namespace Obtato.YmWorkflow.UpdateFireworks
{
    public class LicenseCheckFireworks
    {
        public void UpdateLicenseStatus(FireworkContext context)
        {
            context.CheckResult = new CheckResult(MessageBoxLevel.Warning, "ライセンスの確認ができませんでした。ライセンスは更新されていません。");
        }
    }
}
