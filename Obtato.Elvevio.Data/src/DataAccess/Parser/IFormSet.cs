/*
 * Holds IForm entries for XML storage under an IForms root. Each entry is an IForm element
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
    [XmlRoot("IForms")]
    public class IFormSet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("IForm")]
        public List<IForm> IForms { get; set; }

        /// <summary>
        /// Both constructors set Version to 1.0; this one leaves the list null.
        /// </summary>
        public IFormSet()
        {
            this.Version = "1.0";
        }

        public IFormSet(IEnumerable<IForm> iForms)
            : this()
        {
            this.IForms = iForms.ToList();
        }
    }
}
