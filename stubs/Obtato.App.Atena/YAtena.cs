// Stand-in for the address-label program's entry class (Obtato.App.Atena, a separate host program
// not available here). It checks the hand-over the way the program receives it and opens nothing.
using System;
using System.IO;

namespace Obtato.App.Atena
{
    public class YAtena
    {
        /// <summary>
        /// Takes the calling product, the mode ("A" address book, "I" invoice), the owner window and
        /// the exported files.
        /// </summary>
        public void AtenaMain(string productType, string mode, IntPtr ownerHandle, string addressFilePath, string invoiceFilePath)
        {
            if (string.IsNullOrEmpty(productType))
            {
                throw new ArgumentException("No calling product.", nameof(productType));
            }
            if (mode != "A" && mode != "I")
            {
                throw new ArgumentException("Unknown mode: " + mode, nameof(mode));
            }
            if (!File.Exists(addressFilePath))
            {
                throw new FileNotFoundException("Address file not found.", addressFilePath);
            }
            if (mode == "I" && !File.Exists(invoiceFilePath))
            {
                throw new FileNotFoundException("Invoice file not found.", invoiceFilePath);
            }
        }
    }
}
