/*
 * Creates a numbered file in the image folder and hands its open stream to the caller's action.
 * The * in fileName becomes the lowest unused number, padded to four digits. The scan and the file
 * creation both run inside the injected error handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Obtato.Elvevio.Domain;

using Unity;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public class ImageSerializer : IImageSerializer
    {
        [Dependency]
        public Obtato.Elvevio.Data.AOP.DataWriteErrorHandler ErrorHandler { set; get; }

        /// <summary>
        /// Image以下へ画像ファイルを作成する。
        /// ファイル名の生成に在っては、
        /// 指定文字列中の「*」を4桁の*始まりの0埋めされた番号（ファイル名として未使用の最小の番号。
        /// 0001から）で置き換えて作成する。
        /// </summary>
        /// <param name="fileName">画像格納される領域に作成されるファイル名。</param>
        /// <param name="action">Imageフォルダ下に作成するファイルの1つへの書き込みを行う行為。
        /// この引数の指定内容を使って１ファイルを作成する</param>
        /// <returns>生成したファイル名</returns>
        public string Serialize(string fileName, Action<Stream> action)
        {
            var numbered = string.Empty;

            this.ErrorHandler.Invoke(() =>
            {
                // Example: img*.png escapes to the regex img([0-9]+)\.png, which captures 0003
                // from img0003.png.
                var filePattern = Regex.Escape(fileName).Replace("\\*", "([0-9]+)");

                // fileNameを検索パターンとして使用中の番号を集める

                var usedNumbers = (from file in Directory.GetFiles(ElvevioEnvironment.Image, fileName)
                                   let match = Regex.Match(Path.GetFileName(file), filePattern)
                                   where match.Success
                                   select int.Parse(match.Groups[1].Value)
                                  ).ToList();
                usedNumbers.Sort();

                var usedNumber = Data.DataManagement.Internal.NumberUtility.GetFirstNotUsed(usedNumbers);


                // Every * in fileName gets the same number, and numbers above 9999 print with five
                // digits.
                numbered = fileName.Replace("*", usedNumber.ToString("0000"));
                // File.Create overwrites an existing file of that name, and the stream is disposed
                // even if the action throws.
                using (var stream = File.Create(Path.Combine(ElvevioEnvironment.Image, numbered)))
                {
                    action(stream);
                }
            });

            // Stays empty if the handler returns without the body reaching the assignment above.
            return numbered;
        }
    }
}
