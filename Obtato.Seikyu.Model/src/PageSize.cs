namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// ページサイズ
    /// </summary>
    public enum PageSize
    {
        /// <summary>
        /// A4縦
        /// </summary>
        A4,

        /// <summary>
        /// A4横
        /// </summary>
        A4Rotated,

        /// <summary>
        /// B5横
        /// </summary>
        B5Transverse,

        /// <summary>
        /// B5縦
        /// </summary>
        B5JisRotected,

        /// <summary>
        /// ユーザー定義
        /// </summary>
        Custom,
    }
}
