/*
 * Holds Product entries for XML storage under a Products root. Each entry is a Product element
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
    [XmlRoot("Products")]
    public class ProductSet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("Product")]
        public List<Product> Products { get; set; }

        public ProductSet()
        {
            this.Version = "1.0";
        }

        public ProductSet(IEnumerable<Product> products)
            : this()
        {
            // ToList copies the input; a null sequence throws ArgumentNullException.
            this.Products = products.ToList();
        }
    }
}
