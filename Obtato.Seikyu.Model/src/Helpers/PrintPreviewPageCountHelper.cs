/*
 * Converts the PrintPreviewPageCount setting into a number of pages for the print preview: LowSize
 * gives 10 and HighSize gives 30, matching the doc comments on those members.
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    /// <summary>
    /// PrintPreviewPageCount拡張メソッド
    /// </summary>
    public static class PrintPreviewPageCountHelper
    {
        /// <summary>
        /// PrintPreviewPageCountに対応する数値を返す
        /// </summary>
        /// <param name="printPreviewPageCount">引数</param>
        public static int ToPageCount(this PrintPreviewPageCount printPreviewPageCount)
        {
            switch (printPreviewPageCount)
            {
                case PrintPreviewPageCount.LowSize:
                    return 10;
                case PrintPreviewPageCount.HighSize:
                    return 30;
                default:
                    // Any other value throws NotSupportedException without a message.
                    throw new NotSupportedException();
            }
        }
    }
}
