using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using System;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 日付フォーマット
    /// </summary>
    public interface IDateFormat : IData
    {
        /// <summary>
        /// 日付
        /// </summary>
        ValueWrapper<DateTime?> Data { get; set; }

        /// <summary>
        /// コントロール表示用の書式設定
        /// </summary>
        string FormatString{ get; set; }
    }
}
