/*
 * Implements IElvevioSerializer by passing every call to an ElvevioXmlSerializer built for one
 * entity type, so data going through it is always XML; the parser base creates a new one for each
 * file it reads.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  public class ElvevioSerializerManager : IElvevioSerializer
  {
    private ElvevioXmlSerializer _serializer = null;

    public ElvevioSerializerManager(Type entityType)
    {
      _serializer = new ElvevioXmlSerializer(entityType);
    }

    public void Serialize(Stream stream, object o)
    {
      _serializer.Serialize(stream, o);
    }

    public object Deserialize(Stream stream)
    {
      return _serializer.Deserialize(stream);
    }
  }
}
