/*
 * Serialization root for image info: an ImageInfos element carrying a Version attribute, default
 * 1.0, and one ImageInfo element per item; the collection constructor copies its input with
 * ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  [Serializable]
  [XmlRoot("ImageInfos")]
  public class ImageInfoSet
  {
    [XmlAttribute("Version")]
    public string Version { get; set; }

    [XmlElement("ImageInfo")]
    public List<ImageInfo> ImageInfos { get; set; }

    public ImageInfoSet()
    {
      Version = "1.0";
    }

    public ImageInfoSet(IEnumerable<ImageInfo> imageInfos) : this()
    {
      ImageInfos = imageInfos.ToList();
    }
  }
}
