/*
 * Root object for stored favorites: XmlSerializer writes it as a Favorites element with a Version
 * attribute and one Favorite element per list item, with no wrapper around the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  [Serializable]
  [XmlRoot("Favorites")]
  public class FavoriteSet
  {
    [XmlAttribute("Version")]
    public string Version { get; set; }

    [XmlElement("Favorite")]
    public List<Favorite> Favorites { get; set; }

    public FavoriteSet()
    {
      Version = "1.0";
    }

    public FavoriteSet(IEnumerable<Favorite> favorites) : this()
    {
      Favorites = favorites.ToList();
    }
  }
}
