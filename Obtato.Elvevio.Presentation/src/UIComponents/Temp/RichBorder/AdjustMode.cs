/*
 * Three adjustment modes. Default is the zero value, so a field that was never set reads as
 * Default.
 */
using System.Windows;

namespace Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder
{
    public enum AdjustMode
    {
        Default,
        Justify,
        Maximum,
    }
}
