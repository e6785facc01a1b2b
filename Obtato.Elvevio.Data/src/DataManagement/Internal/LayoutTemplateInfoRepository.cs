/*
 * Keeps layout template info records in one data file and rebuilds them from an encrypted resource
 * in the assembly when a lookup fails. GetResource reads and decrypts that resource.
 * CreateInitialData parses it, writes an encrypted copy to the layout template folder if none is
 * there, and adds each parsed record whose ID is not stored yet. The two public lookups filter
 * stored records by FormType and fall back to CreateInitialData on any exception. In that case
 * they return a Maybe whose IsOk is false and whose Exception holds the cause. Encryption is
 * injected by Unity and is used by CreateInitialData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Unity;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// レイアウトテンプレート情報リポジトリです。
    class LayoutTemplateInfoRepository : OneFileRepository<LayoutTemplateInfo>, ILayoutTemplateInfoRepository
    {
        //------------------------------------------------------------------------------
        // 定数                                                                         
        //------------------------------------------------------------------------------
        /// <summary>取出元リソースファイルのパスを表します。</summary>
        public static readonly string LAYOUT_INFOS_RESOURCE_NAME = "LayoutInfos.dat";

        //------------------------------------------------------------------------------
        // プロパティ                                                                   
        //------------------------------------------------------------------------------

        /// データファイルパスを取得します。
        protected override string FilePath { get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"LayoutTemplate\LayoutInfos.dat"); } }

        /// データの暗号化マネージャを取得します。
        [Dependency]
        public EncryptionManager Encryption { get; set; }

        //------------------------------------------------------------------------------
        // Privateメソッド                                                              
        //------------------------------------------------------------------------------

        /// <summary>
        /// 初期データを作成し、その一覧を返します。
        /// </summary>
        /// <returns>初期データ一覧</returns>
        private List<LayoutTemplateInfo> CreateInitialData()
        {
            // The resource is decrypted to plain text, then encrypted again with the injected
            // service, so the copy written to disk is in that service's format.
            string text = GetResource(LAYOUT_INFOS_RESOURCE_NAME);
            string encrypt = Encryption.EncryptionService.EncryptString(text, "<passphrase>");
            try
            {
                string tempFile = Path.Combine(ElvevioEnvironment.LayoutTemplate, LAYOUT_INFOS_RESOURCE_NAME);
                // An existing copy is never overwritten, and any failure while writing it is
                // ignored, so the records are still parsed and returned.
                if (!File.Exists(tempFile))
                {
                    File.WriteAllText(tempFile, encrypt);
                }
            }catch
            {
            }
            // Parsing uses the decrypted resource text, not the file just written.
            List<LayoutTemplateInfo> data = LayoutTemplateInfoParser.Parse(text);
            List<LayoutTemplateInfo> query;
            try
            {
                // If the stored data cannot be read, it is treated as empty, so every parsed
                // record is added.
                query = GetQuery().ToList();
            }catch
            {
                query = new List<LayoutTemplateInfo>();
            }
            foreach (var original in data)
            {
                // Records are matched by ID only; a stored record with the same ID keeps its
                // current values.
                if (!query.Where(item => item.ID == original.ID).Any())
                {
                    Add(original);
                }
            }
            // The whole parsed list is returned, including records that were already stored, so
            // callers get the resource's values rather than the stored ones.
            return data;
        }

        /// <summary>
        /// リソースを取出します。
        /// </summary>
        /// <param name="name">取出対象の名前</param>
        /// <returns>復号したリソースの文字列</returns>
        private static string GetResource(string name)
        {
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = null;
                try
                {
                    // The resource name is the fixed namespace prefix plus name. A missing
                    // resource gives a null stream, and the StreamReader constructor then throws
                    // ArgumentNullException.
                    stream = assembly.GetManifestResourceStream(@"Obtato.Elvevio.Data.DataManagement.Internal.Data.LayoutTemplate." + name);
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // Once the reader owns the stream, the variable is cleared, so the finally
                        // block disposes the stream only if creating the reader failed; disposing
                        // the reader closes it otherwise.
                        stream = null;
                        string cryptoText = sr.ReadToEnd();
                        var service = new Obtato.Elvevio.Data.ServiceAgent.Internal.EncryptionService();
                        // Decryption uses a new EncryptionService rather than the injected
                        // Encryption, because this method is static.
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
        //------------------------------------------------------------------------------
        // Publicメソッド                                                               
        //------------------------------------------------------------------------------

        /// 指定した帳票カテゴリを持つエンティティを取得します。見つからない時は初期化を行います。
        public Maybe<LayoutTemplateInfo> GetFirstByFormTypeOrInitializeIfNotExist(FormType formType)
        {

            try
            {
                var maybe = new Maybe<LayoutTemplateInfo>();
                maybe.IsOk = true;
                maybe.Exception = null;
                // First throws when no stored record has this FormType, and any exception from the
                // query also goes to the fallback.
                maybe.Object = GetQuery().Where(l => l.FormType == formType).First();
                return maybe;
            }
            catch (Exception ex)
            {
                var maybe = new Maybe<LayoutTemplateInfo>
                {
                    IsOk = false,
                    Exception = ex,
                    Object = CreateInitialData().Where(l => l.FormType == formType).First()
                };
                return maybe;
            }
        }

        /// 指定した帳票カテゴリを持つエンティティリストを取得します。見つからない時は初期化を行います。
        public Maybe<List<LayoutTemplateInfo>> GetListByFormTypeOrInitializeIfNotExist(FormType formType)
        {
            try
            {
                var maybe = new Maybe<List<LayoutTemplateInfo>>();
                maybe.IsOk = true;
                maybe.Exception = null;
                // ToList on no matches returns an empty list without throwing, so here the
                // fallback runs only when the query itself throws.
                maybe.Object = GetQuery().Where(l => l.FormType == formType).ToList();
                return maybe;
            }
            catch (Exception ex)
            {
                var maybe = new Maybe<List<LayoutTemplateInfo>>
                {
                    IsOk = false,
                    Exception = ex,
                    Object = CreateInitialData().Where(l => l.FormType == formType).ToList()
                };
                return maybe;
            }
        }





    }
}
