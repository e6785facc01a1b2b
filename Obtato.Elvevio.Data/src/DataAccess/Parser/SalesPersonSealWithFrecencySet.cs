/*
 * Holds SalesPersonSealWithFrecency entries for XML storage under a Seals root. Each entry is a
 * Seal element directly under the root, with a Version attribute.
 */
namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Obtato.Elvevio.Domain.Model;

    [Serializable]
    [XmlRoot("Seals")]
    public class SalesPersonSealWithFrecencySet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("Seal")]
        public List<SalesPersonSealWithFrecency> Seals { get; set; }

        public SalesPersonSealWithFrecencySet()
        {
            this.Version = "1.0";
        }

        public SalesPersonSealWithFrecencySet(IEnumerable<SalesPersonSealWithFrecency> seals)
            : this()
        {
            // ToList copies the input, so later changes to the source do not reach the set.
            this.Seals = seals.ToList();
        }
    }
}
