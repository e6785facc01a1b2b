using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// コンテンツの表示方法
    /// </summary>
    public interface INumFormat : IData
    {
        /// <summary>
        /// 数値
        /// </summary>
        ValueWrapper<decimal?> Data { get; set; }

        /// <summary>
        /// 0埋め表示するか
        /// </summary>
        bool IsDisplayZero { get; set; }

        /// <summary>
        /// 3桁区切りで表示するか
        /// </summary>
        bool IsDisplayComma { get; set; }

        /// <summary>
        /// 数字の内（前）に付与するプレフィックス
        /// </summary>
        NumberPrefix NumberPrefix { get; set; }

        /// <summary>
        /// 数字の内（後）に付与するサフィックス
        /// </summary>
        NumberSuffix NumberSuffix { get; set; }

        /**
         * マイナス表記切り替え
         **/
        NegateFormat NumberNegate { get; set; }

    }
}
