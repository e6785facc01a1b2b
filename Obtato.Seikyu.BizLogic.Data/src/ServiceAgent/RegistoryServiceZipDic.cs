/*
 * Reads under the shared Software\Obtato root in the machine hive, while writes throw as in the
 * HKLM base.
 */
namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    public class RegistoryServiceZipDic : RegistoryServiceHKLM
    {
        // ZIPDICは、全製品共通のレジストリを見ている。
        protected override string APPLICATION_ROOT_KEY_PATH { get { return @"Software\Obtato"; } }
    }
}
