using System;
using System.IO;
using System.Xml.Serialization;

using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class CustomerInfoXMLSerializer
    {
        public static void Write(AddressBook models, string filePath)
        {
            // AddressBookSet wraps the models so the XML has a single root element.
            AddressBookSet set = new AddressBookSet(models);
            XmlSerializer s = new XmlSerializer(set.GetType());
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The XML is written to memory first and then copied, so the file is only
                    // opened, and the earlier file replaced, after serialization has finished.
                    s.Serialize(ms, set);
                    // The stream has to be rewound to the start, or ReadToEnd returns an empty
                    // string.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (StreamReader reader = new StreamReader(ms))
                    {
                        using (StreamWriter sw = new StreamWriter(filePath))
                        {
                            string content = reader.ReadToEnd();
                            sw.Write(content);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, and the using blocks dispose the streams on
                // the way out.
                throw;
            }
        }
    }    
}
