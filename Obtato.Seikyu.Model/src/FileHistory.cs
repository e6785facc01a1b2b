using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// ファイル使用履歴
    /// </summary>
    [Serializable]
    public class FileHistory
    {
        /// <summary> フォルダ </summary>
        public string Folder { get; set; }
        /// <summary> ファイル名 </summary>
        public string FileName { get; set; }
        /// <summary> 最終使用日時 </summary>
        public DateTime Timestamp { get; set; }
    }
}
