using System;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// This class carries no data contract attributes. If a serializer handles it, every public
    /// read/write property is included under its CLR name. Renaming a property therefore changes
    /// any serialized form.
    /// </summary>
    public class YDFileInfo
    {
        /// <summary>
        /// ファイルID
        /// </summary>
        public long FileId { get; set; }

        /// <summary>
        /// 親ID
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// ファイル属性
        /// </summary>
        public byte FileAttribute { get; set; }

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// ファイルバージョン
        /// </summary>
        public int FileVersion { get; set; }

        /// <summary>
        /// フルパス
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// ロック状態
        /// </summary>
        public byte LockState { get; set; }

        /// <summary>
        /// 共通ステータス
        /// </summary>
        public byte CommonStatus { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 削除ID
        /// </summary>
        public long? DeleteId { get; set; }

        /// <summary>
        /// ファイル日時
        /// </summary>
        public DateTime? FileDateTime { get; set; }

        /// <summary>
        /// ファイルユーザーID
        /// </summary>
        public string FileUserId { get; set; }

        /// <summary>
        /// 作成日時
        /// </summary>
        public DateTime CreateDateTime { get; set; }

        /// <summary>
        /// 作成ユーザーID
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime UpdateDateTime { get; set; }

        /// <summary>
        /// 更新ユーザーID
        /// </summary>
        public string UpdateUserId { get; set; }

        /// <summary>
        /// ルートフォルダID
        /// </summary>
        public long RootId { get; set; }

        /// <summary>
        /// 共有解除フラグ
        /// </summary>
        public bool RemoveFlg { get; set; }

        /// <summary>
        /// 階層
        /// </summary>
        public int? Level { get; set; }

    }
}
