/*
 * A log4net pattern converter that writes an assembly version into the log output.
 */
using System.IO;
using System.Reflection;
using log4net.Util;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// log4netの設定ファイルで
    /// アプリケーションのバージョン情報を出力するコンバーター
    /// </summary>
    public class VersionPatternConverter : PatternConverter
    {
        /// <summary>
        /// アプリケーションのバージョン情報を出力する
        /// </summary>
        /// <param name="writer">ログの出力先</param>
        /// <param name="state">コンテキスト</param>
        protected override void Convert(
            TextWriter writer,
            object state)
        {
            // GetExecutingAssembly returns the assembly containing this converter, not the entry
            // assembly, so this is the version of that assembly.
            var version = Assembly.GetExecutingAssembly().GetName().Version;

            writer.Write(version);
        }
    }
}
