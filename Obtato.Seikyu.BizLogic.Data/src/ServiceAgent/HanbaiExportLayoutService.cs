/*
 * Writes a layout-edit template description to an XML file and reads it back into a
 * HanbaiExportLayoutInfo. Serialize builds the whole tree in one expression and then saves it.
 * Deserialize loads the file and reads each value by XPath under the same element path. It turns
 * the file-name and Id text into Guids, and the form-type text into a FormType, through the two
 * private parsers. Both public methods rethrow any failure as
 * HanbaiExportLayoutServiceSerializeException with the original as inner exception, so callers
 * need to catch only that type. The injected Logger is used only when a non-empty form-type text
 * is not a FormType member name.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.BizLogic.Data.Properties;
using Slf;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// レイアウト編集保存ファイルのシリアライザ・デシリアライザ
    /// </summary>
    public class HanbaiExportLayoutService : IHanbaiExportLayoutService
    {
        /// <summary>
        /// ロガー
        /// </summary>
        [Unity.Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// シリアライズ処理
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="model">テンプレート情報</param>
        public void Serialize(string fileName, HanbaiExportLayoutInfo model)
        {
            // Any exception raised while the tree is built or saved is turned into
            // HanbaiExportLayoutServiceSerializeException below, for example a null model or a
            // null Images sequence reaching Select.
            try
            {
                // The Creater block always carries the fixed Product and ProductVersion values
                // rather than model.Creater, so a template read in and written out again gets
                // these values replaced. Each image becomes one HanbaiExportImage element, in the
                // order of model.Images.
                var document = new XDocument(
                    new XElement("HanbaiExportLayoutInfos",
                        new XAttribute("Version", "1.0"),                   // バージョン情報
                        new XElement("HanbaiExportLayoutInfo",              // レイアウト編集情報
                            new XElement("LayoutTemplateName", model.LayoutTemplateName),       // レイアウト編集テンプレート名
                            new XElement("Comment", model.Comment),                             // テンプレートのコメント
                            new XElement("FileName", model.FileName),                           // テンプレートのファイル名(GUID)
                            new XElement("FormType", model.FormType),                           // フォームタイプ
                            new XElement("Creater",                                             // 作成アプリケーション情報
                                new XElement("Product", "Seikyu"),
                                new XElement("ProductVersion", "22.0")
                            ),
                            new XElement("Images",                          // 画像情報
                                model.Images.Select(x => new XElement("HanbaiExportImage",      // 画像情報
                                    new XElement("ImageFileName", x.ImageFileName),
                                    new XElement("Id", x.Id))
                                )
                            )
                        )
                    )
                );

                // XDocument.Save overwrites any existing file at fileName.
                document.Save(fileName);
            }
            catch (Exception ex)
            {
                throw new HanbaiExportLayoutServiceSerializeException(ex.Message, ex);
            }
        }

        /// <summary>
        /// デシリアライズ処理
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>テンプレートレイアウト情報</returns>
        public HanbaiExportLayoutInfo Deserialize(string fileName)
        {
            try
            {
                var document = XDocument.Load(fileName);

                // This is the same path that Serialize writes. A missing element makes the string
                // casts below yield null instead of throwing.
                var root = "/HanbaiExportLayoutInfos/HanbaiExportLayoutInfo";
                var rootCreater = root + "/Creater";
                var rootImage = root + "/Images/HanbaiExportImage";

                // ParseGuid and ParseFormType turn bad or missing text into fallback values
                // instead of throwing, so a file with those elements absent or malformed still
                // yields an object. ToArray runs the image query once here, so Images no longer
                // depends on the loaded document.
                var layout = new HanbaiExportLayoutInfo
                {
                    LayoutTemplateName = (string)document.XPathSelectElement(root + "/LayoutTemplateName"),
                    Comment = (string)document.XPathSelectElement(root + "/Comment"),
                    FileName = ParseGuid((string)document.XPathSelectElement(root + "/FileName")),
                    FormType = ParseFormType((string)document.XPathSelectElement(root + "/FormType")),
                    Creater = new HanbaiExportLayoutCreaterInfo
                    {
                        Product = (string)document.XPathSelectElement(rootCreater + "/Product"),
                        ProductVersion = (string)document.XPathSelectElement(rootCreater + "/ProductVersion")
                    },
                    Images = document.XPathSelectElements(rootImage).Select(
                        x => new HanbaiExportLayoutImageInfo
                        {
                            Id = ParseGuid((string)x.Element("Id")),
                            ImageFileName = (string)x.Element("ImageFileName")
                        }).ToArray().AsEnumerable()
                };

                // 解析をここで完了する
                return layout;
            }
            catch (Exception ex)
            {
                // Read failures use the same exception type as write failures.
                throw new HanbaiExportLayoutServiceSerializeException(ex.Message, ex);
            }
        }

        /// <summary>
        /// ファイル名をパースする
        /// </summary>
        /// <param name="val">文字列</param>
        /// <returns>Guidに変換する</returns>
        private static Guid ParseGuid(string val)
        {
            // new Guid(val) throws for null or malformed text, and both cases return Guid.Empty.
            // For example, a missing FileName element gives null, which ends as Guid.Empty.
            try
            {
                return new Guid(val);
            }
            catch
            {
                // Guid.Parseはパース失敗した場合例外を発生するが
                // ここでは可読性のため失敗した場合empyで対応させる
                return Guid.Empty;
            }
        }

        /// <summary>
        /// フォームタイプをパースする
        /// </summary>
        /// <param name="val">文字列</param>
        /// <returns>フォームタイプ</returns>
        private FormType ParseFormType(string val)
        {
            FormType result;
            if (string.IsNullOrEmpty(val) == false)
            {
                // IsDefined with a string matches member names exactly, so a numeric string such
                // as "1", or a name in different case, counts as undefined.
                if (Enum.IsDefined(typeof(FormType), val))
                {
                    result = (FormType)Enum.Parse(typeof(FormType), val);
                }
                else
                {
                    Logger.Error("取込可能なレイアウトファイルではありません。");

                    // The fallback is the largest defined FormType value plus 900, which lies
                    // outside every defined member. If the largest value were 3, the result would
                    // be (FormType)903.
                    result = (FormType)(Enum.GetValues(typeof(FormType)).Cast<int>().Max() + 900);
                }
            }
            else
            {
                // Null or empty text gets the same fallback value, without any log entry.
                result = (FormType)(Enum.GetValues(typeof(FormType)).Cast<int>().Max() + 900);
            }

            return result;
        }
    }

    /// <summary>
    /// テンプレートのシリアライズ失敗例外
    /// </summary>
    [Serializable]
    public class HanbaiExportLayoutServiceSerializeException : DataServiceException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="inner">例外</param>
        public HanbaiExportLayoutServiceSerializeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
