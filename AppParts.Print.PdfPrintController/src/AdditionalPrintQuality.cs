namespace AppParts.Print.PdfPrintController
{
    /// <summary>
    /// 追加印刷品質
    /// </summary>
    public enum AdditionalPrintQuality
    {
        /// <summary>PDFium draws straight onto the printer graphics.</summary>
        Normal = 0,
        /// <summary>The page is rendered to an image (at most 720 dpi) and that image is printed.</summary>
        High,
        /// <summary>As High, then binarised with the given threshold.</summary>
        Binarize,
    }
}
