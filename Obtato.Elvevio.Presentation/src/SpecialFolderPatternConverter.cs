/*
 * A log4net pattern converter that writes the path of the Environment.SpecialFolder named by its
 * option, so a log location can be built from a system folder.
 */
using System;
using System.IO;
using log4net.Util;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// log4net設定ファイルのSpecialFolderパターンを拡張するコンバーター
    /// </summary>
    public class SpecialFolderPatternConverter :
        PatternConverter
    {
        #region メソッド (1)

        // 保護されたメソッド

        /// <summary>
        /// SpecialFolderパターンを特殊フォルダのパスに変換する
        /// </summary>
        /// <param name="writer">変換結果を書き込む<see cref="TextWriter"/></param>
        /// <param name="state">状態オブジェクト</param>
        protected override void Convert(
            TextWriter writer,
            object state)
        {
            // The enum name is matched ignoring case; an option that names no member makes
            // Enum.Parse throw.
            var specialFolder = (Environment.SpecialFolder) Enum.Parse(typeof (Environment.SpecialFolder), Option, true);
            writer.Write(Environment.GetFolderPath(specialFolder));
        }

        #endregion
    }
}
