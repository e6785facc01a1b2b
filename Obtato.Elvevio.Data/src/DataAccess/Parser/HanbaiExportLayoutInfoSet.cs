/*
 * XML root for HanbaiExportLayoutInfo lists, written as a HanbaiExportLayoutInfos element with a
 * Version attribute and repeated HanbaiExportLayoutInfo children; the parameterless constructor,
 * which XmlSerializer needs, sets Version to 1.0 and leaves the list null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  [Serializable]
  [XmlRoot("HanbaiExportLayoutInfos")]
  public class HanbaiExportLayoutInfoSet
  {
    [XmlAttribute("Version")]
    public string Version { get; set; }

    [XmlElement("HanbaiExportLayoutInfo")]
    public List<HanbaiExportLayoutInfo> HanbaiExportLayoutInfos { get; set; }

    public HanbaiExportLayoutInfoSet()
    {
      Version = "1.0";
    }

    public HanbaiExportLayoutInfoSet(IEnumerable<HanbaiExportLayoutInfo> models) : this()
    {
      HanbaiExportLayoutInfos = models.ToList();
    }
  }
}
