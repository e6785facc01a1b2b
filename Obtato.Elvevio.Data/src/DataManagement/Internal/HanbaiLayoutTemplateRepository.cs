/*
 * Stores and loads layouts through the SDK manager in HanbaiSdk, with XML files in a shared
 * temporary folder passing data between the two. Reads ask the SDK to write the layout for a
 * serial ID into that folder, then parse the file with XmlParser and keep only the first layout.
 * Inserts and updates go the other way: they write the layout to a file named by its ID and pass
 * that path, together with the image IDs joined by semicolons, to the SDK. Both dependencies are
 * injected by Unity and must be set before any member is called. Exceptions of type DataException
 * are rethrown as they are, and others are wrapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Unity;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Data.Properties;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    /// <summary>
    /// Besides the repository interface, this class implements IDirectFileLoader, so Read(string)
    /// and Write also work on any layout file path without going through the SDK.
    /// </summary>
    internal class HanbaiLayoutTemplateRepository : IHanbaiLayoutTemplateRepository, IDirectFileLoader<ILayout>
    {
        //------------------------------------------------------------------------------
        // プロパティ（依存）                                                           
        //------------------------------------------------------------------------------
        /// <summary>
        /// 本SDK管理クラスを取得します。
        /// </summary>
        [Dependency]
        public IHanbaiSDKManager HanbaiSdk { get; set; }
        /// <summary>
        /// レイアウトXMLパーサを取得します。
        /// </summary>
        [Dependency]
        public IXmlParser<ILayout> XmlParser { get; set; }

        //------------------------------------------------------------------------------
        // Privateメソッド                                                              
        //------------------------------------------------------------------------------
        /// <summary>
        /// 一時フォルダを作成し、その作成先パスを返します。
        /// </summary>
        /// <returns>一時フォルダパス</returns>
        static string CreateTempFolder()
        {
            try
            {
                // LayoutTemplateRepository returns this same temp path as its DirectoryPath, so
                // files written here sit in the folder that repository scans.
                string folderPath = Path.Combine(Path.GetTempPath(), Resources.Folder_TempLayoutTemplate);

                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                // An Image subfolder is prepared beside the layout files on every call, so it
                // exists even when the layout folder was already there.
                string imageFolderPath = Path.Combine(folderPath, "Image");

                if (!Directory.Exists(imageFolderPath))
                {
                    Directory.CreateDirectory(imageFolderPath);
                }

                return folderPath;
            }
            catch (Exception ex)
            {
                // A failure creating either folder is reported as DataWriteException, with the
                // original exception kept as the inner exception.
                throw new DataWriteException(ex.Message, ex);
            }
        }

        #region IHanbaiLayoutTemplateRepository メンバ

        /// <summary>
        /// レイアウトI/Fの読込を行います。
        /// </summary>
        /// <param name="layoutId">レイアウトID</param>
        /// <param name="serialId">連番ID</param>
        /// <returns>レイアウト情報</returns>
        public ILayout Read(Guid layoutId, int serialId)
        {
            // The temporary file is named by layoutId alone, so reading the same layout again uses
            // the same path in the shared folder.
            try
            {
                // 本SDKから一時フォルダにレイアウトファイルを作成する
                string path = Path.Combine(CreateTempFolder(), layoutId.ToString());
                // The SDK writes the layout for serialId to path and reports a failure by
                // returning false. That false becomes a DataException here so the first catch
                // below passes it through unwrapped.
                bool isOK = HanbaiSdk.SDKGetUserLayoutData(serialId, path);
                if (!isOK)
                {
                    throw new DataException();
                }

                // もらったパスで呼び出す
                return Read(path);
            }
            catch (DataException)
            {
                // Rethrowing DataException as it is keeps the exception raised above, or one
                // raised inside Read(path), from being wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new DataReadException(ex.Message, ex);
            }
        }

        /// <summary>
        /// レイアウトI/Fの読込を行います。
        /// </summary>
        /// <param name="path">レイアウトファイルパス</param>
        /// <returns>レイアウト情報</returns>
        public ILayout Read(string path)
        {
            try
            {
                // Only the first parsed layout is returned. If the parser yields no layouts,
                // FirstOrDefault gives null rather than throwing.
                return XmlParser.Read(path).FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new DataReadException(ex.Message, ex);
            }
        }

        /// <summary>
        /// レイアウトI/Fの書き込みを行います。
        /// </summary>
        /// <param name="entity">対象エンティティ</param>
        /// <param name="path">名前を付けて保存先ファイルパス</param>
        public void Write(ILayout entity, string path)
        {
            try
            {
                // The parser writes whole lists, so the single entity goes in as a one-element
                // list.
                XmlParser.Write(new List<ILayout>() { entity }, path);
            }
            catch (Exception ex)
            {
                throw new DataWriteException(ex.Message, ex);
            }
        }

        /// <summary>
        /// レイアウトI/Fの新規登録を行います。
        /// </summary>
        /// <param name="entity">対象エンティティ</param>
        /// <param name="comment">コメント</param>
        /// <param name="imageIdList">イメージIDリスト</param>
        public void Insert(ILayout entity,string comment,List<Guid>imageIdList)
        {
            try
            {
                // The file is named by the entity ID in the shared temp folder, and this method
                // leaves it there after the SDK call.
                string path = Path.Combine(CreateTempFolder(), entity.ID.ToString());
                string imageGuids = string.Empty;
                // The layout must be on disk before the SDK call, because the SDK receives only
                // the file path.
                this.Write(entity, path);
                foreach (var name in imageIdList)
                {
                    // Each ID gets a trailing semicolon: two IDs give "id1;id2;", and an empty
                    // list leaves an empty string.
                    imageGuids += name.ToString() + ";";
                }
                // レイアウトファイルパス、レイアウトタイプ、名前、コメント、ImageGuid（Guidを;で区切った文字列）を引数にDBに登録する
                HanbaiSdk.SDKInsertFormData(path, entity.FormType, entity.LayoutName, comment, imageGuids);
            }
            catch (DataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Non-DataException failures from the file write or the SDK are wrapped in a plain
                // DataException rather than a read- or write-specific type.
                throw new DataException(ex.Message, ex);
            }
        }

        /// <summary>
        /// レイアウトI/Fの保存（上書き）を行います。
        /// </summary>
        /// <param name="serialId">連番ID</param>
        /// <param name="entity">対象エンティティ</param>
        /// <param name="comment">コメント</param>
        /// <param name="imageIdList">イメージIDリスト</param>
        public void Update(int serialId, ILayout entity, string comment, List<Guid> imageIdList)
        {
            try
            {
                // This uses the same temp-file hand-off as Insert. Here serialId, not the entity
                // ID, selects which stored layout the SDK overwrites.
                string path = Path.Combine(CreateTempFolder(), entity.ID.ToString());
                string imageGuids = string.Empty;
                this.Write(entity, path);

                foreach (var name in imageIdList)
                {
                    // The image IDs are joined with the same trailing-semicolon format as in
                    // Insert.
                    imageGuids += name.ToString() + ";";
                }

                // レイアウトファイルパス、連番、レイアウトタイプ、名前、コメント、ImageGuid（Guidを;で区切った文字列）を引数にDBに上書き保存する
                HanbaiSdk.SDKUpdateFormData(path, serialId, entity.FormType, entity.LayoutName, comment,imageGuids);
            }
            catch (DataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataException(ex.Message, ex);
            }
        }

        /// <summary>
        /// レイアウトI/Fの削除を行います。
        /// </summary>
        /// <param name="serialId">連番ID</param>
        public void Delete(int serialId)
        {
            // Deletion needs only the serial ID; no temporary file is involved.
            try
            {
                // 連番を引数にDBから削除する
                HanbaiSdk.SDKRemoveUserLayout(serialId);
            }
            catch (DataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // A failure reported by the SDK manager is wrapped in DataException here, unless
                // it already is one.
                throw new DataException(ex.Message, ex);
            }
        }

        #endregion
    }
}
