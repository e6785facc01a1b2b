/*
 * Root object for a customer list in XML: XmlSerializer writes it as a Customers element with a
 * Version attribute and one Customer child per list item, with no wrapper element around the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  [Serializable]
  [XmlRoot("Customers")]
  public class CustomerSet
  {
    [XmlAttribute("Version")]
    public string Version { get; set; }

    [XmlElement("Customer")]
    public List<Customer> Customers { get; set; }

    public CustomerSet()
    {
      Version = "1.0";
    }

    public CustomerSet(IEnumerable<Customer> customers) : this()
    {
      Customers = customers.ToList();
    }
  }
}
