/*
 * Holds LayoutTemplateInfo entries for XML storage under a LayoutInfos root, each as a LayoutInfo
 * element directly under it, with a Version attribute.
 */
namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Obtato.Elvevio.Domain.Model;

    [Serializable]
    [XmlRoot("LayoutInfos")]
    public class LayoutInfoSet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("LayoutInfo")]
        public List<LayoutTemplateInfo> LayoutInfos { get; set; }

        public LayoutInfoSet()
        {
            this.Version = "1.0";
        }

        public LayoutInfoSet(IEnumerable<LayoutTemplateInfo> layoutInfos)
            : this()
        {
            // ToList copies the input; a null sequence throws ArgumentNullException.
            this.LayoutInfos = layoutInfos.ToList();
        }
    }
}
