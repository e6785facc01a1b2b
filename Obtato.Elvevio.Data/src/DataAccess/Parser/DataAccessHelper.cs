/*
 * Turns an entity set into its stored XML text and builds XmlWriter instances with the settings
 * used for stored XML.
 */
namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    using System.Text;
    using System.IO;
    using System.Xml;

    internal static class DataAccessHelper
    {
        public static string ToStoreString<T>(T entitySet)
        {
            // The serializer is built for the runtime type of the set rather than for T, so a null
            // set throws NullReferenceException here.
            ElvevioSerializerManager serializer = new ElvevioSerializerManager(entitySet.GetType());
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, entitySet);
                // Rewinding is required; without it ReadToEnd would start at the end of the stream
                // and return an empty string.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return new StreamReader(ms).ReadToEnd();
            }
        }

        /// <summary>
        /// The caller owns the returned writer and must flush or dispose it before the stream holds
        /// the complete document.
        /// </summary>
        public static System.Xml.XmlWriter CreateXmlWriter(Stream stream)
        {
            return System.Xml.XmlWriter.Create(stream, CreateXmlWriterSettings());
        }

        /// <summary>
        /// Writes UTF-8 XML without indenting; line breaks inside content are kept, with those a
        /// reader would normalize written as character entities.
        /// </summary>
        private static XmlWriterSettings CreateXmlWriterSettings()
        {
            return new XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                ConformanceLevel = ConformanceLevel.Document,
                Indent = false,
            NewLineChars = "",
            NewLineHandling = System.Xml.NewLineHandling.Entitize
            };
        }
    }
}
