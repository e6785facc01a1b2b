/*
 * Holds GeneralInput entries for XML storage under a GeneralInputs root. Each entry is a
 * GeneralInput element directly under the root, alongside a Version attribute.
 */
namespace Obtato.Elvevio.Data.DataAccess.Parser
 {
     using System;
     using System.Collections.Generic;
     using System.Linq;
     using System.Xml.Serialization;
     using Obtato.Elvevio.Domain.Model;

     [Serializable]
     [XmlRoot("GeneralInputs")]
     public class GeneralInputSet
     {
         [XmlAttribute("Version")]
         public string Version { get; set; }

         [XmlElement("GeneralInput")]
         public List<GeneralInput> GeneralInputs { get; set; }

         public GeneralInputSet()
         {
             this.Version = "1.0";
         }

         public GeneralInputSet(IEnumerable<GeneralInput> generalInputs)
             : this()
         {
             // ToList copies the input, so later changes to the source do not reach the set; a
             // null sequence throws ArgumentNullException.
             this.GeneralInputs = generalInputs.ToList();
         }
     }
 }
