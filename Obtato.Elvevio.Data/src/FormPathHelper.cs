/*
 * Builds the path of each form's data file and, for each searchable item, the Index subfolder and
 * value that name its link folder. Values are turned into text in fixed formats. Characters not
 * allowed in file names are then replaced before the value is paired with the folder.
 */
using System;
using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data
{
    /// <summary>
    /// 書式ファイルと、その検索用リンクフォルダのパスを組み立てます。
    /// Link folders are Index\&lt;item&gt;\&lt;value&gt;; dates and numbers are padded so the
    /// folder names sort as text.
    /// </summary>
    internal static class FormPathHelper
    {
        /// <summary>
        /// Read from the environment on every call, not cached.
        /// </summary>
        public static string DataDirectory
        {
            get { return ElvevioEnvironment.Data; }
        }

        /// <summary>
        /// The file name starts with the form date (yyyy-MM-dd), which the query provider reads
        /// back, then the form number and ID.
        /// </summary>
        public static string GenerateFilePath(IForm form)
        {
            // With no form date and form number 123, the name is 0000-00-00_00000123_ followed by
            // the ID and .dat. With no number, the name holds two underscores in a row.
            string date = form.FormDate.HasValue ? form.FormDate.Value.ToString("yyyy-MM-dd") : "0000-00-00";
            string no = form.FormNo.HasValue ? form.FormNo.Value.ToString("00000000") : string.Empty;
            return Path.Combine(DataDirectory, date + "_" + no + "_" + form.ID + ".dat");
        }

        public static SearchPathInfo GetFormTypeLinkPath(FormType formType)
        {
            return Create("FormType", formType.ToString());
        }

        public static SearchPathInfo GetLayoutNameLinkPath(string layoutName)
        {
            return Create("LayoutName", layoutName);
        }

        public static SearchPathInfo GetFormNoLinkPath(string formNo)
        {
            return Create("FormNo", formNo);
        }

        public static SearchPathInfo GetCustomerNameLinkPath(string customerName)
        {
            return Create("CustomerName", customerName);
        }

        public static SearchPathInfo GetProductNameLinkPath(string productName)
        {
            return Create("ProductName", productName);
        }

        public static SearchPathInfo GetFormDateLinkPath(DateTime formDate)
        {
            // The three date items share this eight-digit form without separators, unlike the
            // dashed date in the file name.
            return Create("FormDate", formDate.ToString("yyyyMMdd"));
        }

        public static SearchPathInfo GetDateUpdatedLinkPath(DateTime dateUpdated)
        {
            return Create("DateUpdated", dateUpdated.ToString("yyyyMMdd"));
        }

        public static SearchPathInfo GetDateCreatedLinkPath(DateTime dateCreated)
        {
            return Create("DateCreated", dateCreated.ToString("yyyyMMdd"));
        }

        public static SearchPathInfo GetPaidLinkPath(bool? paid)
        {
            // A missing value gets its own folder, None, apart from True and False.
            return Create("Paid", paid.HasValue ? paid.Value.ToString() : "None");
        }

        public static SearchPathInfo GetPrintedLinkPath(bool printed)
        {
            return Create("Printed", printed.ToString());
        }

        public static SearchPathInfo GetMemoLinkPath(string memo)
        {
            return Create("Memo", memo);
        }

        public static SearchPathInfo GetCustomerContactPerson(string customerContactPerson)
        {
            return Create("CustomerContactPerson", customerContactPerson);
        }

        /// <summary>
        /// value must not be null, since Replace is called on it. Each character invalid in a file
        /// name becomes an underscore, so A/B and A_B land in the same folder.
        /// </summary>
        private static SearchPathInfo Create(string item, string value)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                value = value.Replace(c, '_');
            }
            return new SearchPathInfo(Path.Combine(ElvevioEnvironment.Index, item), value);
        }
    }
}
