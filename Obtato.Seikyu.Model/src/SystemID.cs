/*
 * Fixed GUIDs used as identifiers: one image ID for error display and three favorite IDs for the
 * quick buttons. Each is parsed once, when the type is first used.
 */
namespace Obtato.Seikyu.Model
{
    using System;

    /// <summary>
    /// static readonly rather than const, because Guid cannot be a C# constant.
    /// </summary>
    public static class SystemID
    {
        /// <summary>
        ///  エラー表示用
        /// </summary>
        public static readonly Guid ImageIDError = new Guid("{9A2851F1-60B6-4276-8109-EACABB222EB9}");

        /// <summary>
        /// クイックボタン用ID
        /// </summary>
        public static readonly Guid FavoriteIDViewQuote = new Guid("{6331ABD7-3086-44DE-94A7-408E2F0F6AC5}");
        public static readonly Guid FavoriteIDViewDeliveryInvoice = new Guid("{4A849F32-B602-4EDE-9E00-8AEDDF15D31E}");
        public static readonly Guid FavoriteIDViewReciept = new Guid("{80D48677-E480-4DCF-815E-FF942304167B}");
    }
}
