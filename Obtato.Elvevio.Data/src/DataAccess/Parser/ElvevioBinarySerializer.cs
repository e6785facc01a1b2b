/*
 * Adapts BinaryFormatter to IElvevioSerializer: Serialize writes an object graph to the caller's
 * stream and Deserialize reads one back from the current position, with one formatter instance
 * reused across calls.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  public class ElvevioBinarySerializer : IElvevioSerializer
  {
    private BinaryFormatter _formatter = null;
    public ElvevioBinarySerializer(Type type)
    {
      _formatter = new BinaryFormatter();
    }

    public void Serialize(Stream stream, object o)
    {
      _formatter.Serialize(stream, o);
    }

    public object Deserialize(Stream stream)
    {
      return _formatter.Deserialize(stream);
    }
  }
}
