/*
 * Wraps one SDK object held in _sdk and tracks two flags, whether the SDK has been initialized and
 * whether its database is open, which later calls and Dispose rely on. Initialize must run first:
 * it initializes the SDK for the fixed product version, then opens the database with the server
 * settings the SDK reports plus the caller's login. The list methods follow the SDK's cursor
 * pattern, calling a GetFirst method once and then the matching GetNext until it returns false,
 * and turn each row into a HanbaiLayoutTemplateInfo or ImageInfo. Insert, update, save and delete
 * methods turn a false SDK result into SdkException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// 本SDKを扱うクラスです。
    public class HanbaiSDKManager : IHanbaiSDKManager, IDisposable
    {
        //------------------------------------------------------------------------------
        // 定数                                                                         
        //------------------------------------------------------------------------------
        /// <summary>本SDKのバージョンを表します。</summary>
        public static readonly ProductType HANBAI_VERSION = ProductType.Elvevio2007;
        /// <summary>本SDKのファイル名を表します。</summary>
        public static readonly string HANBAI_FILENAME = "YHanbai27.exe";

        //------------------------------------------------------------------------------
        // フィールド                                                                   
        //------------------------------------------------------------------------------
        bool _disposed;
        /// <summary>
        /// Created once in the constructor and used for the whole life of the instance. Dispose
        /// releases it only according to the IsDBOpen and IsSDKInitialize flags.
        /// </summary>
        YHCSK.CObtatoHanbaiCommonSdk _sdk;
        
        //------------------------------------------------------------------------------
        // プロパティ                                                                   
        //------------------------------------------------------------------------------
        /// <summary>DBが開いているかどうかを決定します。</summary>
        bool IsDBOpen { get; set; }

        /// <summary>SDKが初期化されているかどうかを決定します。</summary>
        bool IsSDKInitialize { get; set; }

        ///<summary>
        ///本SDKのグレードを取得または設定します。
        ///</summary>
        public HanbaiGrade Grade{ get; set; }

        //------------------------------------------------------------------------------
        // コンストラクタ                                                               
        //------------------------------------------------------------------------------
        /// HanbaiSDKManagerの新しいインスタンスを初期化します。
        public HanbaiSDKManager()
        {
            // The SDK object is created up front, but nothing is initialized or opened until
            // Initialize is called.
            _sdk = new YHCSK.CObtatoHanbaiCommonSdk();
        }
        /// デストラクタ
        ~HanbaiSDKManager()
        {
            // The finalizer passes false, so it never calls Close or Terminate on the SDK; only an
            // explicit Dispose releases it.
            this.Dispose(false);
        }

        //------------------------------------------------------------------------------
        // Public メソッド                                                              
        //------------------------------------------------------------------------------
        /// <summary>
        /// SDKの初期化を行います。
        /// </summary>
        /// <param name="userName">ログインユーザ名</param> 
        /// <param name="password">ログインパスワード</param> 
        public void Initialize(string userName, string password)
        {
            // A later call only retries the database open, which does nothing once it is open,
            // and it does not check whether the same user or password was given.
            if (this.IsSDKInitialize)
            {
                SDKOpenDataBase(userName, password);
                return;
            }
            try
            {
                // The product version is passed as its integer value. The flag takes the result
                // even on failure, so a false result leaves the instance uninitialized and a later
                // Initialize starts over.
                this.IsSDKInitialize = _sdk.Initialize((int)HANBAI_VERSION);
                if (!IsSDKInitialize)
                {
                    // This is thrown inside the try, so the catch below wraps it again in a new
                    // SdkException.
                    throw new SdkException();
                }
                // DBのOpen
                SDKOpenDataBase(userName, password);
            }
            catch (Exception ex)
            {
                // Every failure, including an SdkException from SDKOpenDataBase, is wrapped again,
                // so callers can see nested SdkException instances.
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens the database at most once until SDKCloseDataBase clears IsDBOpen. Only the login
        /// user name and password come from the caller; the other connection settings are read back
        /// from the SDK itself.
        /// </summary>
        private void SDKOpenDataBase(string userName, string password)
        {
            if (this.IsDBOpen)
                return;
            try
            {
                // SDKから得たSQLサーバー名、DBのユーザー名、パスワード、データ名
                _sdk.SetServerName(_sdk.GetServerName());
                _sdk.SetSysUserName(_sdk.GetSysUserName());
                _sdk.SetSysPassword(_sdk.GetSysPassword());
                _sdk.SetDataName(_sdk.GetDataName());

                // ログインユーザ名とパスワード
                _sdk.SetLoginUserName(userName);
                _sdk.SetLoginUserPwd(password);

                // If Open fails, IsDBOpen stays false, so the next call to Initialize tries the
                // whole open sequence again.
                this.IsDBOpen = _sdk.Open();
                if(!IsDBOpen)
                {
                    throw new SdkException();
                }
            }
            catch (Exception ex)
            {
                // The SdkException thrown above for a failed Open is itself wrapped here, giving a
                // nested SdkException.
                throw new SdkException(ex.Message,ex);
            }
        }

        /// <summary>
        /// レイアウトテンプレートの一覧を取得します。
        /// </summary>
        /// <returns>レイアウトテンプレート一覧</returns>
        public List<HanbaiLayoutTemplateInfo> SDKGetNewLayoutTemplateList()
        {
            try
            {
                // Template rows carry no remarks from the SDK, so comment stays empty for every
                // row. Each row is also marked as new-layouter and as not a user form.
                int serialId = 0;
                int formType = 0;
                string name = string.Empty;
                string comment = string.Empty;
                int status = 0;
                bool isNewLayouter = true;
                bool isUserForm = false;
                var infoList = new List<HanbaiLayoutTemplateInfo>();

                // 本SDKにレイアウトテンプレートのロードを依頼し、1個目のレイアウトテンプレートの情報を取得する
                if (!_sdk.GetFirstLayoutTemplateInfo(out serialId, out formType, out name, out status) || status == -1)
                {
                    // A false first result is treated as an error, the same as status -1. So this
                    // method either throws or returns at least one template, and never an empty
                    // list.
                    throw new SdkException();
                }
                var newInfo = SetLayoutTemplateInfo(serialId, formType, name, comment, isNewLayouter, isUserForm);
                infoList.Add(newInfo);

                // 本SDKから帰ってきたレイアウトテンプレート数繰り返す
                bool isOK = true;
                while (isOK)
                {
                    // The loop ends the first time GetNextLayoutTemplateInfo returns false, and
                    // the out values from that last call are discarded.
                    isOK = _sdk.GetNextLayoutTemplateInfo(out serialId, out formType, out name);
                    if (!isOK)
                    {
                        break;
                    }
                    var info = SetLayoutTemplateInfo(serialId, formType, name, comment, isNewLayouter, isUserForm);
                    infoList.Add(info);
                }

                return infoList;
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// レイアウト一覧を取得します。
        /// </summary>
        /// <param name="gettype">ユーザレイアウトの取得タイプ</param>
        /// <returns>レイアウト一覧</returns>
        public List<HanbaiLayoutTemplateInfo> SDKGetNewLayouterUserLayoutList(FormType gettype)
        {
            try
            {
                int serialId = 0;
                int formCategoryCode = 0;
                string formName = string.Empty;
                string formRemarks = string.Empty;
                int status = 0;
                bool isNewLayouter = true;
                // Rows from this cursor are marked both as user forms and as new-layouter.
                bool isUserForm = true;
                var infoList = new List<HanbaiLayoutTemplateInfo>();

                // 本SDKにユーザレイアウトのロードを依頼し、1個目のユーザレイアウトの情報を取得する
                bool isFirstExists = _sdk.GetFirstUserFormInfo((int)gettype, out serialId, out formCategoryCode, out formName, out formRemarks, out status);
                if (status == -1)
                {
                    throw new SdkException();
                }
                else if (!isFirstExists)
                {
                    return infoList;
                }
                var newInfo = SetLayoutTemplateInfo(serialId, formCategoryCode, formName, formRemarks, isNewLayouter, isUserForm);
                infoList.Add(newInfo);

                // 本SDKから帰ってきたユーザレイアウト数繰り返す
                bool isOK = true;
                while (isOK)
                {
                    // Same cursor loop as the template list, except that each row's remarks are
                    // carried into Comment.
                    isOK = _sdk.GetNextUserFormInfo(out serialId, out formCategoryCode, out formName, out formRemarks);
                    if (!isOK)
                    {
                        break;
                    }
                    var info = SetLayoutTemplateInfo(serialId, formCategoryCode, formName, formRemarks, isNewLayouter, isUserForm);
                    infoList.Add(info);
                }

                return infoList;
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }

        }

        /// <summary>
        /// 標準レイアウトを取得します。
        /// </summary>
        /// <param name="isNeedOldLayout">標準レイアウトが必要かどうか</param>
        /// <returns>レイアウト一覧</returns>
        public List<HanbaiLayoutTemplateInfo> SDKGetOldLayoutList(bool isNeedOldLayout)
        {
            try
            {
                int serialId = 0;
                int formCategoryCode = 0;
                string formName = string.Empty;
                string formRemarks = string.Empty;
                int status = 0;
                // Here the SDK overwrites isNewLayouter for each row through its out parameter,
                // whereas the other lists fix it for every row.
                bool isNewLayouter = false;
                bool isUserForm = false;
                var infoList = new List<HanbaiLayoutTemplateInfo>();
                // When standard layouts are not wanted, the SDK is not queried at all and an empty
                // list is returned.
                if (!isNeedOldLayout)
                {
                    return infoList;
                }

                // 本SDKにレイアウトテンプレートのロードを依頼し、1個目のレイアウトテンプレートの情報を取得する
                if (!_sdk.GetFirstHanbai11FormInfo(out serialId, out formCategoryCode, out formName, out formRemarks, out isNewLayouter, out status) || status == -1)
                {
                    // As with the template list, a missing first row counts as an error, so a
                    // non-empty request never returns an empty list.
                    throw new SdkException();
                }
                var newInfo = SetLayoutTemplateInfo(serialId, formCategoryCode, formName, formRemarks, isNewLayouter, isUserForm);
                infoList.Add(newInfo);

                // 本SDKから帰ってきたレイアウトテンプレート数繰り返す
                bool isOK = true;
                while (isOK)
                {
                    isOK = _sdk.GetNextHanbai11FormInfo(out serialId, out formCategoryCode, out formName, out formRemarks, out isNewLayouter);
                    if (!isOK)
                    {
                        break;
                    }
                    var info = SetLayoutTemplateInfo(serialId, formCategoryCode, formName, formRemarks, isNewLayouter, isUserForm);
                    infoList.Add(info);
                }

                return infoList;
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// ユーザレイアウトを取得します。
        /// </summary>
        /// <param name="serialId">連番ID</param>
        /// <param name="path">生成パス</param>
        /// <returns>成功：true　失敗：false</returns>
        public bool SDKGetUserLayoutData(int serialId, string path)
        {

            try
            {
                // The SDK's bool is returned as it is, so a false result is left to the caller.
                // Only thrown exceptions are wrapped.
                return _sdk.GetLayoutData(serialId, path);
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 対象のイメージファイルがテンプレートから参照されているかを判断します。
        /// </summary>
        /// <param name="guid">対象のイメージファイルのUID</param>
        /// <returns>参照されていたらtrue、参照されていなければfalseを返却</returns>
        public bool SDKDoesUsingImage(Guid guid)
        {
            // The GUID is passed in its default hyphenated string form. Unlike most members, an
            // exception from the SDK here is not wrapped in SdkException.
            return _sdk.DoesUsingImage(guid.ToString());
        }

        /// <summary>
        /// ユーザレイアウトに関連する画像データを取得します。
        /// </summary>
        /// <param name="path">生成パス</param>
        /// <returns>画像情報一覧</returns>
        public List<ImageInfo> SDKGetUserLayoutImageData(string path)
        {
            try
            {
                // 画像フォルダが無い場合は本SDKでファイルの生成が行えないので、画像フォルダを生成する
                if (!Directory.Exists(ElvevioEnvironment.Image))
                {
                    Directory.CreateDirectory(ElvevioEnvironment.Image);
                }

                string id = string.Empty;
                string filename = string.Empty;
                var imageInfoList = new List<ImageInfo>();
                int status = 0;

                // 本SDKに読み込んだユーザレイアウトに関連する画像データのロードを依頼し、1個目の画像データ情報を取得する
                bool isFirstExists = _sdk.GetFirstImageData(path, out id, out filename, out status);
                // Same rule as the user-layout list: status -1 throws, and a false first result
                // otherwise gives an empty list.
                if (status == -1)
                {
                    throw new SdkException();
                }
                else if (!isFirstExists)
                {
                    return imageInfoList;
                }
                // SetImageInfo parses the SDK id as a GUID, so an id that is not in GUID format
                // raises FormatException, which the catch below wraps in SdkException.
                var firstInfo = SetImageInfo(id, filename);
                imageInfoList.Add(firstInfo);

                // SDKから帰ってきたユーザレイアウトに関連する画像データ数繰り返す
                bool isOK = true;
                while (isOK)
                {
                    isOK = _sdk.GetNextImageData(out id, out filename);
                    if (!isOK)
                    {
                        break;
                    }
                    var imageInfo = SetImageInfo(id, filename);
                    imageInfoList.Add(imageInfo);
                }

                return imageInfoList;

            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 適用可能な元号を取得します。
        /// </summary>
        /// <returns>適用可能な元号</returns>
        public int SDKGetEra()
        {
            // The SDK's integer is returned as it is, without exception wrapping.
            return _sdk.GetNenHyoji();
        }

        /// <summary>
        /// グレードを取得します。
        /// </summary>
        /// <returns>グレード</returns>
        public HanbaiGrade SDKGetGrade()
        {
            try
            {
                // The integer grade is cast to HanbaiGrade without a range check, so a number with
                // no matching enum member still comes back as that number. The Grade property is
                // not updated by this call.
                return (HanbaiGrade)_sdk.GetGrade();
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 指定ファイルのレイアウトファイルをユーザレイアウトとしてDBを更新して上書き保存します。
        /// </summary>
        /// <param name="filepath">検索元ファイルのフルパス</param>
        /// <param name="serialId">連番ID</param>
        /// <param name="type">レイアウトタイプ</param>
        /// <param name="name">レイアウト名</param>
        /// <param name="comment">コメント</param>
        /// <param name="imageGuid">イメージ識別データ</param>
        public void SDKUpdateFormData(string filepath, int serialId,FormType type,string name,string comment,string imageGuid)
        {
            // The insert, update, save and delete methods have no try/catch, so an exception
            // thrown by the SDK reaches the caller as it is; only a false result becomes
            // SdkException.
            bool isOK = _sdk.UpdateUserFormData(filepath, serialId, (int)type, name, comment, imageGuid);
            if (!isOK)
            {
                throw new SdkException();
            }
        }

        /// <summary>
        /// 指定ファイルのレイアウトファイルをユーザレイアウトとしてDBに新規保存します。
        /// </summary>
        /// <param name="filepath">検索元ファイルのフルパス</param>
        /// <param name="type">レイアウトタイプ</param>
        /// <param name="name">レイアウト名</param>
        /// <param name="comment">コメント</param>
        /// <param name="guids">イメージ識別データ</param>
        public void SDKInsertFormData(string filepath, FormType type, string name, string comment, string guids)
        {
            // type is passed as its integer value, and guids is the semicolon-joined string that
            // HanbaiLayoutTemplateRepository.Insert builds.
            bool isOK = _sdk.InsertUserFormData(filepath, (int)type, name, comment, guids);
            if (!isOK)
            {
                throw new SdkException();
            }
        }

        /// <summary>
        /// 指定ファイルをイメージデータとしてDBに保存します。
        /// </summary>
        /// <param name="path">検索元ファイルのフルパス</param>
        /// <param name="guid">対象のイメージファイルのUID</param>
        /// <param name="filename">ファイル名</param>
        public void SDKSaveUserLayoutImage(string path, Guid guid,string filename)
        {
            // The GUID is passed in the same default string form used by SDKDoesUsingImage and
            // SDKRemoveImageData, so all three refer to the same stored image.
            bool isOK = _sdk.InsertImageData(path, guid.ToString(),filename);
            if (!isOK)
            {
                throw new SdkException();
            }
        }

        /// <summary>
        /// ユーザレイアウトを削除します。
        /// </summary>
        /// <param name="serialID">シリアルID</param>
        public void SDKRemoveUserLayout(int serialID)
        {
            // The serial ID is the same value the list methods return as SerialID.
            bool isOK = _sdk.DeleteUserFormData(serialID);
            if (!isOK)
            {
                throw new SdkException();
            }
        }

        /// <summary>
        /// イメージファイルを削除します。
        /// </summary>
        /// <param name="Id">イメージファイルのUID</param>
        public void SDKRemoveImageData(Guid Id)
        {
            // The image is removed by its GUID string, in the same form SDKSaveUserLayoutImage
            // stored it.
            bool isOK = _sdk.DeleteImageData(Id.ToString());
            if (!isOK)
            {
                throw new SdkException();
            }
        }

        /// <summary>
        /// DBのクローズを行います。
        /// </summary>
        public void SDKCloseDataBase()
        {
            try
            {
                // IsDBOpen is cleared only after Close succeeds. If Close throws, the flag stays
                // true and Dispose will call Close again.
                _sdk.Close();
                this.IsDBOpen = false;
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        /// <summary>
        /// SDKの解放を行います。
        /// </summary>
        public void SDKTerminate()
        {
            try
            {
                // As with Close, IsSDKInitialize is cleared only after Terminate succeeds, so a
                // failed Terminate is retried by Dispose.
                _sdk.Terminate();
                this.IsSDKInitialize = false;
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }
        }

        #region IDisposable メンバ

        /// <summary>
        /// 本クラスのインスタンスを解放します。
        /// </summary>
        public void Dispose()
        {
            try
            {
                // If Close or Terminate throws, the exception is wrapped in SdkException,
                // SuppressFinalize is skipped and _disposed stays false, so a later Dispose tries
                // again.
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                throw new SdkException(ex.Message, ex);
            }

        }

        /// <summary>
        /// 本クラスのDispose処理を行います。
        /// </summary>
        /// <param name="disposing">管理リソースは解放するかどうか</param>
        protected virtual void Dispose(bool disposing)
        {
            // After the first successful pass, later calls do nothing, even if the flags are still
            // set.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // The database is closed before the SDK is terminated, the reverse of the
                    // order in which Initialize set them up.
                    if (IsDBOpen)
                    {
                        _sdk.Close();
                    }

                    if(IsSDKInitialize)
                    {
                        _sdk.Terminate();
                    }
                }
                // The flags are not cleared here, but _disposed prevents a second Close or
                // Terminate through this method.
                this._disposed = true;
            }
        }

        #endregion
        //------------------------------------------------------------------------------
        // Private メソッド                                                             
        //------------------------------------------------------------------------------
        /// <summary>
        /// SDKから取得した情報を元にレイアウトテンプレート情報を設定します。  
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="type">帳票カテゴリコード</param>
        /// <param name="name">名称</param>
        /// <param name="comment">コメント</param>
        /// <param name="isNew">新レイアウター対応かどうか</param>
        /// <param name="isUser">ユーザレイアウトかどうか</param>
        /// <returns>レイアウトテンプレート情報</returns>
        private static HanbaiLayoutTemplateInfo SetLayoutTemplateInfo(int id, int type, string name, string comment, bool isNew, bool isUser)
        {
            // The integer category code is cast to FormType without checking, and comment is
            // stored as given, which is empty for template rows.
            var info = new HanbaiLayoutTemplateInfo
            {
                SerialID = id,
                FormType = (FormType)type,
                LayoutName = name,
                Comment = comment,
                IsNewLayouter = isNew,
                IsUserForm = isUser
            };
            return info;
        }

        /// <summary>
        /// SDKから取得した情報を元に画像情報を設定します。  
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="filename">ファイル名</param>
        /// <returns>画像情報</returns>
        private static ImageInfo SetImageInfo(string id, string filename)
        {
            // The SDK id string is used twice, unchanged as FileName and parsed into ID, while the
            // SDK's file name goes into Name.
            var info = new ImageInfo
            {
                Name = filename,
                FileName = id.ToString(),
                ID = new Guid(id)
            };
            return info;
        }
    }

}
