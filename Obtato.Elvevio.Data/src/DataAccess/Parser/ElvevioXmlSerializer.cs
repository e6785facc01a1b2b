/*
 * Wraps an XmlSerializer bound to the type given to the constructor, so only objects of that type
 * can be written or read with it.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  public class ElvevioXmlSerializer : IElvevioSerializer
  {
    private XmlSerializer _serializer = null;
    public ElvevioXmlSerializer(Type type)
    {
      _serializer = new XmlSerializer(type);
    }

    public void Serialize(Stream stream, object o)
    {
      // Output goes through the XmlWriter that DataAccessHelper.CreateXmlWriter builds over the
      // stream, while Deserialize reads the stream directly.
      _serializer.Serialize(DataAccessHelper.CreateXmlWriter(stream), o);
    }

    public object Deserialize(Stream stream)
    {
      return _serializer.Deserialize(stream);
    }
  }
}
