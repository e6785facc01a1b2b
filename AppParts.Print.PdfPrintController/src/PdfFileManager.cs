using System.Collections.Generic;
using System.Linq;

namespace AppParts.Print.PdfPrintController
{
    /// <summary>
    /// The PDF files of one print job, one entry per output. An entry without data has an empty path.
    /// </summary>
    internal sealed class PdfFileManager
    {
        public PdfFileDto Dto { get; private set; }

        public PdfFileManager(IEnumerable<string> pdfFilePaths)
        {
            this.Dto = new PdfFileDto(pdfFilePaths);
        }

        public string GetPdfFilePath(int index)
        {
            return this.Dto.FilePaths[index] ?? string.Empty;
        }
    }

    internal sealed class PdfFileDto
    {
        public IList<string> FilePaths { get; private set; }

        public PdfFileDto(IEnumerable<string> filePaths)
        {
            this.FilePaths = filePaths.ToList();
        }

        public int GetDtoCount()
        {
            return this.FilePaths.Count;
        }
    }
}
