/*
 * Reads and writes Customer lists as encrypted XML. Reading decrypts a file into a CustomerSet and
 * returns its customers. Writing wraps the customers in a CustomerSet, turns it into text with
 * DataAccessHelper.ToStoreString, and writes the encrypted text to a path or to a writer the
 * caller supplies.
 */
using Obtato.Elvevio.Data.DataManagement.Internal;
using Obtato.Elvevio.Domain.Model;
namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Obtato.Elvevio.Domain.Model;


    internal class CustomerParser:XmlParserBase,IXmlParser<Customer>
    {
        public List<Customer> Read(string filepath)
        {
            return DecryptFile<CustomerSet>(filepath).Customers.ToList();
        }

        public void Write(IEnumerable<Customer> models, string filepath)
        {
            using (StreamWriter streamWriter = new StreamWriter(filepath))
            {
                var entitySet = new CustomerSet(models);

                var xmlString = DataAccessHelper.ToStoreString<CustomerSet>(entitySet);
                streamWriter.Write(Encrypt((xmlString)));
            }
        }

        /// <summary>
        /// The caller owns the writer; it is neither flushed nor disposed here.
        /// </summary>
        public void Write(IEnumerable<Customer> models, TextWriter tw)
        {
            var entitySet = new CustomerSet(models);

            var xmlString = DataAccessHelper.ToStoreString<CustomerSet>(entitySet);
            tw.Write(Encrypt(xmlString));
        }
    }
}
