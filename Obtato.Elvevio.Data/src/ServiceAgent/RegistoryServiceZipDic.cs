using Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// Machine-wide and read-only, rooted directly at Software\Obtato.
    /// </summary>
    public class RegistoryServiceZipDic : RegistoryServiceHKLM
    {
        protected override string APPLICATION_ROOT_KEY_PATH => @"Software\Obtato";
    }
}
