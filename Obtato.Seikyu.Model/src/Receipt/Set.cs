using System.Drawing;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 一項目のフォント出力設定 (two check boxes and the font)
    /// </summary>
    public class Set
    {
        public Set(bool chk1, bool chk2, Font font)
        {
            this.Chk1 = chk1;
            this.Chk2 = chk2;
            this.font = font;
        }

        public bool Chk1 { get; set; }

        public bool Chk2 { get; set; }

        public Font font { get; set; }
    }
}
