/*
 * Writes product, customer and form lists as CSV through the injected file system service, one
 * line per item. Every field is wrapped in double quotes with inner quotes doubled, so commas,
 * quotes and line breaks inside values stay within one field. Only the form export writes a header
 * row; products and customers start directly with data. Each method rejects an empty path or list
 * with ArgumentNullException before building any lines, so no file is written then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    public class CsvService : ICsvService
    {
        private const string DQ = "\"";
        private const string DDQ = "\"\"";

        [Dependency]
        public IFileSystemService FileSystemService { get; set; }

        /// <summary>
        /// Columns are the product ID in braces, the code, the name, and the two unit prices
        /// formatted by ToString under the current culture.
        /// </summary>
        public void OutputProductUnitUpdateCsv(string filePath, IList<Product> productList)
        {
            // 入力チェック
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            if (productList == null || productList.Count == 0)
            {
                throw new ArgumentNullException("productList");
            }

            var resultLines = new List<string>();

            var writeInfos = new List<string>();
            foreach (var p in productList)
            {
                // A Guid's default format is 36 characters, so this field holds 38 characters
                // inside its quotes, the same form ConvertToCsvFormat(Guid) gives.
                writeInfos.Add(ConvertToCsvFormat("{" + p.ID.ToString() + "}"));
                writeInfos.Add(ConvertToCsvFormat(p.ProductCode));
                writeInfos.Add(ConvertToCsvFormat(p.ProductName));
                writeInfos.Add(ConvertToCsvFormat(p.EachWithoutTax.ToString()));
                writeInfos.Add(ConvertToCsvFormat(p.EachWithTax.ToString()));

                resultLines.Add(string.Join(",", writeInfos.ToArray()));
                // The buffer is reused for each product, so clearing it here keeps the fields of
                // one row out of the next.
                writeInfos.Clear();
            }

            // CSVファイル出力
            FileSystemService.WriteLine(filePath, resultLines);
        }

        /// <summary>
        /// Writes fourteen quoted columns per customer in the fixed order below; a null value
        /// passed to the string overload throws NullReferenceException.
        /// </summary>
        public void OutputCustomerCsv(string filePath, IList<Customer> customerList)
        {
            // 入力チェック
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            if (customerList == null || customerList.Count == 0)
            {
                throw new ArgumentNullException("customerList");
            }

            var resultLines = new List<string>();

            var writeInfos = new List<string>();
            foreach (var c in customerList)
            {
                writeInfos.Add(ConvertToCsvFormat(c.ID));
                writeInfos.Add(ConvertToCsvFormat(c.CustomerCode));
                writeInfos.Add(ConvertToCsvFormat(c.CustomerName));
                writeInfos.Add(ConvertToCsvFormat(c.CustomerKana));
                writeInfos.Add(ConvertToCsvFormat(c.Zip));
                writeInfos.Add(ConvertToCsvFormat(c.Address1));
                writeInfos.Add(ConvertToCsvFormat(c.Address2));
                writeInfos.Add(ConvertToCsvFormat(c.Tel));
                writeInfos.Add(ConvertToCsvFormat(c.Fax));
                writeInfos.Add(ConvertToCsvFormat(c.Department));
                writeInfos.Add(ConvertToCsvFormat(c.Position));
                writeInfos.Add(ConvertToCsvFormat(c.ContactPerson));
                writeInfos.Add(ConvertToCsvFormat(c.Title));
                writeInfos.Add(ConvertToCsvFormat(c.Memo));

                resultLines.Add(string.Join(",", writeInfos.ToArray()));
                writeInfos.Clear();
            }

            // CSVファイル出力
            FileSystemService.WriteLine(filePath, resultLines);
        }

        public void OutputFormCsv(string filePath, IList<FormCsvDto> formCsvDtoList)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }
            if (formCsvDtoList == null || formCsvDtoList.Count == 0)
            {
                throw new ArgumentNullException("formCsvDtoList");
            }

            // CSVのカラムヘッダー
            var columns = new List<(string ColumnName, Func<FormCsvDto, string> ColumnValueFunc)>()
            {
                ("帳票日付", dto => dto.FormDate),
                ("帳票番号", dto => dto.FormNo),
                ("帳票種別", dto => dto.FormType),
                ("レイアウト名", dto => dto.LayoutName),
                ("得意先名", dto => dto.CustomerName),
                ("メモ", dto => dto.Memo),
                ("印刷状態", dto => dto.PrintState),
                ("入金状態", dto => dto.PaidState),
                ("作成日時", dto => dto.DateCreated),
                ("更新日時", dto => dto.DateUpdated),
                ("得意先担当者", dto => dto.CustomerContactPerson),
                ("合計金額", dto => dto.Total),
                ("税抜額", dto => dto.TotalWithoutTax),
                ("消費税額", dto => dto.ConsumptionTax),
                ("源泉徴収税額", dto => dto.GensenZeigaku),
            };

            // The first line is the quoted header row, so the file has one more line than
            // formCsvDtoList has items.
            var resultLines = new List<string>()
            {
                string.Join(
                    ",",
                    columns.Select(column => ConvertToCsvFormat(column.ColumnName)))
            };

            foreach (var formCsvDto in formCsvDtoList)
            {
                // Values are written as the DTO already formats them; no number or date formatting
                // happens here.
                resultLines.Add(string.Join(
                    ",",
                    columns.Select(column => ConvertToCsvFormat(column.ColumnValueFunc(formCsvDto)))));
            }

            // CSVファイル出力
            FileSystemService.WriteLine(filePath, resultLines);
        }

        #region CSVの書き込みをサポートするメソッド

        /// <summary>
        /// Quotes every field, even plain text: the text a"b becomes "a""b". A null target throws
        /// NullReferenceException.
        /// </summary>
        private static string ConvertToCsvFormat(string target)
        {
            return DQ + target.Replace(DQ, DDQ) + DQ;
        }

        /// <summary>
        /// Wraps the Guid's default hyphenated form in braces before quoting, giving
        /// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
        /// </summary>
        private static string ConvertToCsvFormat(Guid id)
        {
            return ConvertToCsvFormat("{" + id.ToString() + "}");
        }

        #endregion

        /// <summary>
        /// Flat row for the form export; every property starts as string.Empty, so an unset value
        /// writes "" instead of throwing in ConvertToCsvFormat.
        /// </summary>
        public class FormCsvDto
        {
            public string FormDate { get; set; } = string.Empty;
            public string FormNo { get; set; } = string.Empty;
            public string FormType { get; set; } = string.Empty;
            public string LayoutName { get; set; } = string.Empty;
            public string CustomerName { get; set; } = string.Empty;
            public string Memo { get; set; } = string.Empty;
            public string PrintState { get; set; } = string.Empty;
            public string PaidState { get; set; } = string.Empty;
            public string DateCreated { get; set; } = string.Empty;
            public string DateUpdated { get; set; } = string.Empty;
            public string CustomerContactPerson { get; set; } = string.Empty;
            public string Total { get; set; } = string.Empty;
            public string TotalWithoutTax { get; set; } = string.Empty;
            public string ConsumptionTax { get; set; } = string.Empty;
            public string GensenZeigaku { get; set; } = string.Empty;

        }
    }
}
