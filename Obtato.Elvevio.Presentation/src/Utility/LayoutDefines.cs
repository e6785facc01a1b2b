/*
 * Holds the allowed row height range, in millimetres: 0.1 to 99.99.
 */
namespace Obtato.Elvevio.Presentation.Utility
{
    public class LayoutDefines
    {
        // 行の大きさの定数（ミリ単位）
        public const double RowHeightMin = 0.1;
        public const double RowHeightMax = 99.99;
    }
}
