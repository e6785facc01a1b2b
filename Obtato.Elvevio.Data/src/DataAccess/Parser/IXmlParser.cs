/*
 * Generic contract for reading a list of T from a file path and for writing a sequence of T either
 * to a file path or to an open TextWriter.
 */
using System.Collections.Generic;
using System.IO;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    // Xmlシリアライズ
    // 特徴は、XmlRootAttribute
    public interface IXmlParser<T>
    {
        // 読み込み
        List<T> Read(string filepath); // 通例GetAllの時に使う
        // 書き込み
        void Write(IEnumerable<T> models, string filepath);
        void Write(IEnumerable<T> models, TextWriter writer);
    }
}
