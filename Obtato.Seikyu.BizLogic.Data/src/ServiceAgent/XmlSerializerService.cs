/*
 * Saves an object of type T to an XML file and loads it back, using one XmlSerializer per type T.
 */
using Obtato.Common.Core;
using System.IO;
using System.Xml.Serialization;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// XmlSerializer のラッパークラス
    /// </summary>
    /// <typeparam name="T">シリアライズ対象のクラス</typeparam>
    [CoverageExclusive("IO 処理のラッパークラスだから")]
    public class XmlSerializerService<T> : IXmlSerializerService<T>
    {
        /// <summary>
        /// The field is static in a generic class, so one serializer exists for each closed type T
        /// and is built when that type is first used.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="model"></param>
        public void Serialize(string fileName, T model)
        {
            // CreateText overwrites an existing file and writes UTF-8.
            using (var writer = File.CreateText(fileName))
            {
                _serializer.Serialize(writer, model);
            }
        }

        /// <summary>
        /// デシリアライズ
        /// </summary>
        /// <param name="fileName"></param>
        public T Deserialize(string fileName)
        {
            // A missing file throws FileNotFoundException here, before any XML is read.
            using (var reader = new StreamReader(fileName))
            {
                return (T)_serializer.Deserialize(reader);
            }
        }
    }
}
