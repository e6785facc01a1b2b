/*
 * Writes an object to a stream and reads one back from a stream.
 */
using Slf;
using System.IO;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    public interface IElvevioSerializer
    {
        void Serialize(Stream stream, object o); // 例外はAOPでハンドリングする
        object Deserialize(Stream stream);
    }
}
