/*
 * XML shapes read by GyoshuBunruiListXMLSerializer: a Gyoshu root element holding DaiBunrui
 * elements, each with string attributes and nested ChuBunrui elements. All attributes, visible
 * included, stay strings, and an absent attribute deserializes as null.
 */
using System;
using System.Xml.Serialization;

namespace Obtato.Seikyu.BizLogic.Data
{
    #region Xmlデーター

    [Serializable]
    public class Gyoshu
    {
        [XmlElement("DaiBunrui")]
        public DaiBunrui[] DaiBunrui { get; set; }
    }

    [Serializable]
    public class DaiBunrui
    {
        /// <summary>
        /// Each property maps to an attribute of the same lowercase name; the manager drops entries
        /// whose code attribute is absent.
        /// </summary>
        [XmlAttribute("id")]
        public string id { get; set; }
        [XmlAttribute("name")]
        public string name { get; set; }
        [XmlAttribute("code")]
        public string code { get; set; }
        [XmlAttribute("category")]
        public string category { get; set; }
        [XmlAttribute("visible")]
        public string visible { get; set; }
        [XmlElement("ChuBunrui")]
        public ChuBunrui[] ChuBunrui { get; set; }
    }

    [Serializable]
    public class ChuBunrui
    {
        [XmlAttribute("id")]
        public string id { get; set; }
        [XmlAttribute("name")]
        public string name { get; set; }
        [XmlAttribute("visible")]
        public string visible { get; set; }
        [XmlAttribute("code")]
        public string code { get; set; }
    }

    #endregion Xmlデーター
}
