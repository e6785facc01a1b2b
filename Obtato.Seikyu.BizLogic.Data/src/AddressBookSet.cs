/*
 * XML form of an address book: root element Jyusyoroku, a Version attribute, a Header element and
 * the array of persons.
 */
using System;
using Obtato.Seikyu.Model;
using System.Xml.Serialization;

namespace Obtato.Seikyu.BizLogic.Data
{
    [Serializable]
    [XmlRoot("Jyusyoroku")]
    public class AddressBookSet
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }
        [XmlElement("Header")]
        public Header Company { get; set; }
        public Person[] Data { get; set; }

        public AddressBookSet()
        {
            Version = "1.0";
        }

        /// <summary>
        /// Chains to the parameterless constructor so Version is set, then shares the source's
        /// Person array rather than copying it.
        /// </summary>
        public AddressBookSet(AddressBook addressBook) : this()
        {
            this.Company = addressBook.Company;
            this.Data = addressBook.Data;
        }
    }
}
