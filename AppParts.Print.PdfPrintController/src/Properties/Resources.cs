using System.Drawing;

namespace AppParts.Print.PdfPrintController.Properties
{
    /// <summary>
    /// The part's resources. The icon is embedded as a plain .ico file (see the csproj).
    /// </summary>
    internal static class Resources
    {
        internal static Icon hanbai
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("AppParts.Print.PdfPrintController.Properties.hanbai.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
