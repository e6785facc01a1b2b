/*
 * Moves the application root to a version-independent path built from ProductPathForDBS; the
 * inherited reads, writes and node paths follow it.
 */
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    public class RegistoryServiceDBS : RegistoryService
    {
        protected override string APPLICATION_ROOT_KEY_PATH { get { return string.Format(@"Software\Obtato\{0}", ElvevioEnvironment.ProductPathForDBS); } }
    }
}
