namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 各商品情報を1つのenumにまとめる
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// The negative value stands apart from real products, which start at one.
        /// </summary>
        HanbaiAuto = -1,    // 品種毎に自動判定
        /// <summary>
        /// From here numbering runs up by one in order, so inserting a member shifts every later
        /// value.
        /// </summary>
        Hanbai06 = 1,
        Hanbai07,
        Hanbai08,
        Hanbai09,
        Hanbai10,
        Hanbai11,
        Hanbai12,
        Hanbai13,
        Hanbai14,
        Hanbai15,
        Hanbai16,
        Hanbai17,
        Hanbai18,
        Hanbai19,
        Hanbai20,
        Hanbai21,
        Hanbai22,
        Hanbai23,
        Hanbai24,
        Hanbai25,
        Hanbai26,
        Hanbai27,

        /// <summary>
        /// The host SDK version the layouter works with (its SDK file is YHanbai27).
        /// </summary>
        Elvevio2007 = Hanbai27,
    }
}
