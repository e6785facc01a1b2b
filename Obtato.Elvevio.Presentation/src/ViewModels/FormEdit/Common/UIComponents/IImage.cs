using System;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 画像情報
    /// </summary>
    public interface IImage
    {
        /// <summary>
        /// 画像Id
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// 内部データURI
        /// </summary>
        Uri ImageUri { get; set; }

        /// <summary>
        /// 画像サイズを現在使用してる画像サイズに戻す
        /// </summary>
        void RestoreImageSize();
    }
}
