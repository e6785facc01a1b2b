/*
 * Marks a selected cell with a pink rounded border 2 units wide, with corner radius 3, drawn
 * slightly outside the cell.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class SelectCellAdorner : Adorner
    {
        private static readonly SolidColorBrush _selectBorderBrush;
        static SelectCellAdorner()
        {
            _selectBorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFF93A2"));
            // Frozen once for all instances, the brush is read-only and usable from any thread.
            _selectBorderBrush.Freeze();

        }

        public SelectCellAdorner(UIElement adornedElement) : base(adornedElement)
        { }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = new Pen((Brush)_selectBorderBrush, 2); ;
            //ボーダーをセルの大きさと合わせるため、マイナス位置からペイント、幅をプラスする
            var width = -1;
            // For a 100 by 20 cell, width -1 gives a rectangle at (-1,-1) sized 102 by 22.
            var rect = new Rect(new Point(width, width), new Size(AdornedElement.RenderSize.Width - (width * 2), AdornedElement.RenderSize.Height - (width * 2)));

            var radious = 3;
            drawingContext.DrawRoundedRectangle(null, pen, rect, radious, radious);
        }
    }
}
