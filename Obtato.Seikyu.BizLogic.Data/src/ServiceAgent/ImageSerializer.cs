/*
 * Saves an image into the application's image directory under a numbered name. The '*' in fileName
 * is replaced by a four-digit number not yet used by files that match the same pattern. The
 * caller's action then writes the content into the newly created file stream. All of this runs
 * inside the injected DataWriteErrorHandler, and the name actually written is returned; it stays
 * empty if the delegate never reaches the Replace step.
 */
using Obtato.Seikyu.BizLogic.Data.ServiceAgent.ErrorHandling;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// レイアウト編集画像ファイルのシリアライズクラス
    /// </summary>
    public class ImageSerializer : IImageSerializer
    {
        /// <summary>
        /// ファイル書込みエラーハンドリング
        /// </summary>
        [Unity.Dependency]
        public ErrorHandling.DataWriteErrorHandler ErrorHandler { get; set; }

        /// <summary>
        /// 保存処理
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="action">保存処理</param>
        /// <returns>保存したファイル名</returns>
        public string Serialize(string fileName, Action<Stream> action)
        {
            // ファイル名に使用されていない番号を挿入したファイル名
            var numbered = string.Empty;

            // 保存処理
            ErrorHandler.Invoke(
                () =>
                {
                    // ファイル名の数値をキャプチャグループにしたパターン
                    var filePattern = Regex.Escape(fileName).Replace(@"\*", "([0-9]+)");
                    // 使用されている番号
                    var usedNumbers = Directory.GetFiles(Obtato.Seikyu.Model.ElvevioEnvironment.Image, fileName)
                        .Select(file => new { file, match = Regex.Match(Path.GetFileName(file), filePattern) })
                        .Where(b => b.match.Success)
                        .Select(b => int.Parse(b.match.Groups[1].Value))
                        .ToList();
                    // GetFiles treats fileName as a wildcard, and the regex keeps only names whose
                    // '*' part is digits. For "img*.png" the pattern is img([0-9]+)\.png, so files
                    // img0001.png and img0003.png give [1, 3]. The sorted list goes to
                    // NumberUtility.GetFirstNotUsed, and a result of 2 becomes img0002.png.
                    usedNumbers.Sort();
                    // 最も小さい使用されていない番号
                    var firstNotUsedNumber = NumberUtility.GetFirstNotUsed(usedNumbers);
                    // ファイル名に使用されていない番号を挿入したファイル名を生成する
                    numbered = fileName.Replace("*", firstNotUsedNumber.ToString("0000"));
                    // ファイル保存
                    using (var fs = File.Create(Path.Combine(Obtato.Seikyu.Model.ElvevioEnvironment.Image, numbered)))
                    {
                        // File.Create replaces any file with that name. The stream is disposed as
                        // soon as the action returns, so the action must finish writing before it
                        // returns.
                        action(fs);
                    }
                }
            );
            // 保存したファイル名を返却
            return numbered;
        }
    }
}
