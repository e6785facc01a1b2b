namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 画像の用途。
    /// nullの場合はとりあえず「社印」扱いにすることとする。
    /// </summary>
    public enum ImageUseType
    {
        /// <summary>
        /// 印影。
        /// </summary>
        Mark = 1,
        
        /// <summary>
        /// 画像。例：会社ロゴ
        /// </summary>
        Image,

        /// <summary>
        /// 「こがめ」や「テスト用」などの、「弥生推宝くん」のシステムに組み込まれている画像であることを示す。
        /// </summary>
        System,
    }
}
