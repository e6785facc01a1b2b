/*
 * Serves layouts stored as LayoutTemplate_NNNN.dat files in a folder that a subclass names, and
 * holds the system-standard layouts as encrypted resources in the assembly. GetNewFileWriter picks
 * the next free number for a new file. GetSystemStandardLayout goes through the listed resources
 * in order, decrypting and parsing each until one has the requested ID, then adds that layout to
 * the repository if it is not there yet. Encryption is injected by Unity.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Unity;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// レイアウトテンプレートリポジトリの取得元です。
    class LayoutTemplateRepositoryBase : MultiFileRepository<ILayout>
    {
        //------------------------------------------------------------------------------
        // 定数                                                                         
        //------------------------------------------------------------------------------
        // リソース名
        public static readonly string[] LAYOUT_TEMPLATE_RESOURCE_NAMES = new string[] {
"LayoutTemplate_0001.dat",
"LayoutTemplate_0002.dat",
"LayoutTemplate_0003.dat",
"LayoutTemplate_0004.dat",
"LayoutTemplate_0005.dat",
"LayoutTemplate_0006.dat",
"LayoutTemplate_0007.dat",
"LayoutTemplate_0008.dat",
"LayoutTemplate_0009.dat",
"LayoutTemplate_0010.dat",
"LayoutTemplate_0011.dat",
"LayoutTemplate_0012.dat",
"LayoutTemplate_0013.dat",
"LayoutTemplate_0014.dat",
"LayoutTemplate_0015.dat",
"LayoutTemplate_0016.dat",
"LayoutTemplate_0017.dat",
"LayoutTemplate_0018.dat",
"LayoutTemplate_0019.dat",
"LayoutTemplate_0020.dat",
"LayoutTemplate_0021.dat",
"LayoutTemplate_0022.dat",
"LayoutTemplate_0023.dat",
"LayoutTemplate_0024.dat",
"LayoutTemplate_0025.dat"};

        //------------------------------------------------------------------------------
        // プロパティ                                                                   
        //------------------------------------------------------------------------------

        /// 保存先フォルダパスを取得します。
        protected override string DirectoryPath { get { return ""; } }

        /// 対象ファイルの検索パターンを取得します。
        protected override string SearchPattern { get { return "LayoutTemplate_*.dat"; } }

        /// データの暗号化マネージャを取得します。
        [Dependency]
        public EncryptionManager Encryption { get; set; }

        //------------------------------------------------------------------------------
        // オーバーライドメソッド                                                       
        //------------------------------------------------------------------------------
        /// 指定エンティティを保存するための新しいファイルライターを取得します。
        protected override TextWriter GetNewFileWriter(ILayout model, out string filename)
        {

            // The numbers of the existing files are collected, and the new file takes the first
            // number not in use.
            // The base DirectoryPath is an empty string, so subclasses must override it with a
            // real folder.
            Directory.CreateDirectory(DirectoryPath);
            // The regex is matched against the full path returned by GetFiles, and only the digits
            // are kept, so a file named LayoutTemplate_0003.dat gives 3.
            var numberingRegex = new Regex("LayoutTemplate_([0-9]+)\\.dat");
            var numbers = Directory.GetFiles(
                DirectoryPath,
                SearchPattern,
                SearchOption.TopDirectoryOnly)
                .Select(file => new { file, match = numberingRegex.Match(file) })
                .Where(b => b.match.Success)
                .Select(b => int.Parse(b.match.Groups[1].Value))
                .ToList();
            numbers.Sort();
            int number = NumberUtility.GetFirstNotUsed(numbers);
            // The number is padded to four digits, so 7 gives LayoutTemplate_0007.dat, while a
            // number above 9999 keeps all its digits.
            filename = string.Format("LayoutTemplate_{0:0000}.dat", number);
            // The writer opens the chosen file in DirectoryPath, and the returned writer is left
            // for the caller to dispose.
            return new StreamWriter(Path.Combine(DirectoryPath, filename));
        }

        //------------------------------------------------------------------------------
        // Publicメソッド                                                                   
        //------------------------------------------------------------------------------
        /// システム標準テンプレートレイアウトを取得します。
        public ILayout GetSystemStandardLayout(Guid id)
        {
            // Resources are decrypted and parsed one by one until a match, so a layout near the
            // end of the list costs up to 25 decrypt-and-parse passes.
            foreach (var resourceName in LAYOUT_TEMPLATE_RESOURCE_NAMES)
            {
                string text = GetResource(resourceName);
                ILayout layout = Obtato.Elvevio.Data.DataAccess.Parser.LayoutParser.CreateLayout(text);
                if (layout.ID == id)
                {
                    try
                    {
                        // The layout is added only when no stored layout has its ID. If reading
                        // the stored layouts throws, it is added without that check.
                        if(!GetQuery().ToList().Where(item => item.ID == layout.ID).Any())
                        {
                            Add(layout);
                        }

                    }
                    catch
                    {
                        Add(layout);
                    }
                    // The resource layout is returned whether or not it was added.
                    return layout;
                }

            }
            // When no resource has the requested ID, the method ends with a SystemException that
            // carries no message.
            throw new SystemException();
        }


        /// <summary>
        /// Works like the reader in LayoutTemplateInfoRepository: it reads the embedded resource
        /// under the same namespace prefix and decrypts it with a new EncryptionService rather than
        /// the injected Encryption.
        /// </summary>
        private static string GetResource(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = null;
            try
            {
                stream = assembly.GetManifestResourceStream(@"Obtato.Elvevio.Data.DataManagement.Internal.Data.LayoutTemplate." + name);
                using (StreamReader sr = new StreamReader(stream))
                {
                    // Clearing the variable hands ownership to the reader, so the finally block
                    // disposes the stream only when the reader was never created.
                    stream = null;
                    string cryptoText = sr.ReadToEnd();
                    var service = new Obtato.Elvevio.Data.ServiceAgent.Internal.EncryptionService();
                    var plainText = service.DecryptString(cryptoText, "<passphrase>");
                    return plainText;
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
    }
}
