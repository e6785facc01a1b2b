/*
 * Holds Setting entries for XML storage under a Settings root. Each entry is a Setting element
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
    [XmlRoot("Settings")]
    public class SettingSet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("Setting")]
        public List<Setting> Settings { get; set; }

        public SettingSet()
        {
            this.Version = "1.0";
        }

        public SettingSet(IEnumerable<Setting> settings)
            : this()
        {
            // ToList copies the input; a null sequence throws ArgumentNullException.
            this.Settings = settings.ToList();
        }
    }
}
