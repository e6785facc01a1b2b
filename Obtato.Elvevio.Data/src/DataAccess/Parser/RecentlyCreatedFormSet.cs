/*
 * XML root for recently created forms, with element names that differ from the class: a Recentlies
 * root with a Version attribute and one Recently element per item, so stored files depend on those
 * attribute values, not on type or property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  [Serializable]
  [XmlRoot("Recentlies")]
  public class RecentlyCreatedFormSet
  {
    [XmlAttribute("Version")]
    public string Version { get; set; }

    [XmlElement("Recently")]
    public List<RecentlyCreatedForm> Recentlies { get; set; }

    public RecentlyCreatedFormSet()
    {
      Version = "1.0";
    }

    public RecentlyCreatedFormSet(IEnumerable<RecentlyCreatedForm> recentlies)
      : this()
    {
      Recentlies = recentlies.ToList();
    }
  }
}
