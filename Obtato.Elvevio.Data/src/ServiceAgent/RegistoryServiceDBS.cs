/*
 * Registry service rooted at Software\Obtato plus ElvevioEnvironment.ProductPathForDBS, otherwise
 * unchanged from RegistoryService.
 */
using System;
using Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public class RegistoryServiceDBS : RegistoryService
    {
        protected override string APPLICATION_ROOT_KEY_PATH => String.Format(@"Software\Obtato\{0}", ElvevioEnvironment.ProductPathForDBS);
    }
}
