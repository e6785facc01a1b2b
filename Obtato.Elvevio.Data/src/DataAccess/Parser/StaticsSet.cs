/*
 * Root object for Statics data: a Staticses element with a Version attribute, defaulting to 1.0,
 * and one Statics element for each item in Staticses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  [Serializable]
  [XmlRoot("Staticses")]
  public class StaticsSet
  {
    [XmlAttribute("Version")]
    public string Version { get; set; }

    [XmlElement("Statics")]
    public List<Statics> Staticses { get; set; }

    public StaticsSet()
    {
      Version = "1.0";
    }

    public StaticsSet(IEnumerable<Statics> staticses) : this()
    {
      Staticses = staticses.ToList();
    }
  }
}
