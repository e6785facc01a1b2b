/*
 * Takes a file name and a stream callback and returns a string.
 */
using Slf;
using System;
using System.IO;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public interface IImageSerializer
    {
        string Serialize(string fileName, Action<Stream> action);
    }
}
