using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 文字列フォーマット
    /// </summary>
    public interface IStringFormat : IData
    {
        /// <summary>
        /// 文字列
        /// </summary>
        ValueWrapper<string> Data { get; set; }

        /// <summary>
        /// 文字列の前につける文字列
        /// </summary>
        string StringPrefix { get; set; }
        /// <summary>
        /// 文字列の後につける文字列
        /// </summary>
        string StringSuffix { get; set; }

    }
}
