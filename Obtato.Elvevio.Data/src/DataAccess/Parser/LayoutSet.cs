/*
 * Holds ILayout entries for XML storage under a Layouts root. Each entry is a Layout element
 * directly under the root, with a Version attribute.
 */
namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Obtato.Elvevio.Domain.Model;

    [Serializable]
    [XmlRoot("Layouts")]
    public class LayoutSet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("Layout")]
        public List<ILayout> Layouts { get; set; }

        /// <summary>
        /// Both constructors set Version to 1.0; this one leaves the list null.
        /// </summary>
        public LayoutSet()
        {
            this.Version = "1.0";
        }

        public LayoutSet(IEnumerable<ILayout> layouts)
            : this()
        {
            this.Layouts = layouts.ToList();
        }
    }
}
