using System;
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    /// <summary>
    /// Wrapper around the sales product's SDK. It is IDisposable, so its owner must dispose it.
    /// When deleting a user layout, SDKRemoveUserLayout has to run before SDKRemoveImageData, and
    /// SDKDoesUsingImage shows whether an image is still used elsewhere.
    /// </summary>
    public interface IHanbaiSDKManager : IDisposable
    {
        HanbaiGrade Grade { get; }

        HanbaiGrade SDKGetGrade();

        /// <summary> ユーザーのUserLayout（新レイアウター）一覧情報の取得 </summary>
        List<HanbaiLayoutTemplateInfo> SDKGetNewLayouterUserLayoutList(FormType gettype);

        /// <summary> 販売標準レイアウト情報（新レイアウター）の取得 </summary>
        List<HanbaiLayoutTemplateInfo> SDKGetNewLayoutTemplateList();

        /// <summary> 販売標準レイアウト（旧レイアウター）の取得 </summary>
        List<HanbaiLayoutTemplateInfo> SDKGetOldLayoutList(bool isNeedOldLayout);

        /// <summary> 個別ユーザーレイアウー新規レイアウター）要素の取得 </summary>
        bool SDKGetUserLayoutData(int serialId, string path);

        /// <summary> ユーザーレイアウトの削除 </summary>
        void SDKRemoveUserLayout(int serialID);

        /// <summary> HTML内部画像一覧の取得 </summary>
        List<ImageInfo> SDKGetUserLayoutImageData(string path);

        /// <summary> 画像の保存 </summary>
        void SDKSaveUserLayoutImage(string path, Guid guid, string filename);

        /// <summary> 
        /// 入力レイアウトが使用している画像データの削除
        /// この処理はUserLayout削除後に行わなければDB上の整合性が崩れる
        /// </summary>
        void SDKRemoveImageData(Guid Id);

        /// <summary> 元号情報の取得 </summary>
        int SDKGetEra();

        /// <summary> ユーザーレイアウトの更新処理 </summary>
        void SDKUpdateFormData(string filepath, int serialId, FormType type, string name, string comment, string imageGuid);

        /// <summary> ユーザーレイアウトの新規作成処理 </summary>
        void SDKInsertFormData(string filepath, FormType type, string name, string comment, string guids);

        /// <summary> 画像が使用されているかどうかの判定 </summary>
        bool SDKDoesUsingImage(Guid guid);

        /// <summary>
        /// Takes the user name and password as plain strings.
        /// </summary>
        void Initialize(string userName, string password);
    }
}
