using System;

namespace AppParts.Print.PdfPrintController
{
    /// <summary>
    /// What the preview and print dialogs leave for the caller to tell the user after they close.
    /// </summary>
    public sealed class MessageManager
    {
        /// <summary>No entry of the print job had a PDF file.</summary>
        public bool IsShowNoDocumentMessage { get; set; }

        /// <summary>The error that ended the dialog, or null.</summary>
        public Exception LatestException { get; set; }
    }
}
