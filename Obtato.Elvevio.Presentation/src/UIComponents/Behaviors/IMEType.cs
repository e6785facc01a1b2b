/*
 * IME input modes stored as uint and numbered 0 to 3, with Default standing for the system
 * setting.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    public enum IMEType : uint
    {
        AlphaNumeric = 0,   // 全角／半外英数
        HankakuKana = 1,    // 半角カナ
        Hiragana = 2,       // ひらがな
        Default = 3,        // システム規定値
    }

}
