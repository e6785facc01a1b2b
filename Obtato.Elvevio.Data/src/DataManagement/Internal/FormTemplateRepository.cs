/*
 * Stores form templates as numbered files named FormTemplate_NNNN.dat in a FormTemplate folder
 * under the current root path. MultiFileRepository does the reading and writing. This class
 * supplies the folder, the search pattern, and a writer whose file name takes the first number not
 * yet used.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Obtato.Elvevio.Data.DataAccess;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// <summary>
	/// 書式テンプレートのリポジトリクラスです。
	/// </summary>
	internal class FormTemplateRepository : MultiFileRepository<IForm>, IFormTemplateRepository
	{
		/// <summary>
		/// データ保存ディレクトリのパスを取得します。
		/// </summary>
		/// <value>データ保存ディレクトリのパス</value>
		protected override string DirectoryPath
		{
			get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, "FormTemplate"); }
		}

		/// <summary>
		/// ファイル検索用のパターンを取得します。
		/// </summary>
		/// <value>ファイル検索用のパターン</value>
		protected override string SearchPattern
		{
			get { return "FormTemplate_*.dat"; }
		}
		
		/// <summary>
		/// 新しいファイルを書き込むためのstreamを取得します。
		/// </summary>
		/// <param name="model">リポジトリに書き込まれる項目</param>
		/// <param name="filename">新しく作られるファイルの名前</param>
		/// <returns>書き込み先のストリーム</returns>
		protected override TextWriter GetNewFileWriter(IForm model, out string filename)
		{
			Directory.CreateDirectory(DirectoryPath);
			var regex = new Regex(@"FormTemplate_([0-9]+)\.dat");
			// Numbers are parsed from existing names. A file that matches the search pattern but
			// has no digits, such as FormTemplate_a.dat, is skipped.
			var existNumbers = Directory.GetFiles(DirectoryPath, SearchPattern, SearchOption.TopDirectoryOnly)
				.Select(file => new {file, match = regex.Match(file)})
				.Where(b => b.match.Success)
				.Select(b => int.Parse(b.match.Groups[1].Value))
				.ToList();
			existNumbers.Sort();
			// The numbers are sorted before NumberUtility.GetFirstNotUsed picks one. The chosen
			// number is padded to at least four digits, so 7 becomes FormTemplate_0007.dat while
			// 12345 keeps all its digits.
			var next = NumberUtility.GetFirstNotUsed(existNumbers);
			filename = string.Format("FormTemplate_{0:0000}.dat", next);
			return new StreamWriter(Path.Combine(DirectoryPath, filename));
		}
	}
}
