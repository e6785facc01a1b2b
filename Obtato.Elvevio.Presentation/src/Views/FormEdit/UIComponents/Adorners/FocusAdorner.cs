/*
 * Outlines the whole adorned element with an unfilled yellow rectangle 3 units thick, drawn on top
 * of the element without hiding it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners
{
    /// <summary>
    /// 表示しているレイアウトを判別させるためのアドーナー
    /// </summary>
    public class FocusAdorner : Adorner
    {
        private const double Thickness = 3d;
        private Pen _pen;
        private Brush _borderBrush = Brushes.Yellow;

        public FocusAdorner(UIElement adornedELement) : base(adornedELement)
        {
            // The pen is built once here and reused on every render.
            _pen = new Pen(_borderBrush, Thickness);
        }

        /// <summary>
        /// 描画とフォーカスの対象になっている印のアドーナー。
        /// Tabキーによるフォーカスが正常に機能するかどうかの確認のため。
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Rect rect = new Rect(this.RenderSize);
            // The stroke is centred on the rectangle edge, so half of it falls outside the
            // element.
            drawingContext.DrawRectangle(null, this._pen, rect);
        }
    }
}
