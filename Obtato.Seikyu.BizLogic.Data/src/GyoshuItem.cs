/*
 * Name and code pair returned by the list lookups in GyoshuBunruiListXMLManager.
 */
namespace Obtato.Seikyu.BizLogic.Data
{
    public class GyoshuItem
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }
}
