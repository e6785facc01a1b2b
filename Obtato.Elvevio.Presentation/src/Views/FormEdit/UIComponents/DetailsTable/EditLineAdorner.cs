/*
 * Draws a table's inner lines over a DetailsTablePanel, with column widths from the TableViewModel
 * and row heights measured from the panel's header, row and footer controls. Lines are drawn in
 * this order: column lines, the header bottom line and item row separators, then the footer top
 * line and footer columns when the footer is shown. Each pen comes from GetPen.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class EditLineAdorner : Adorner
    {
        public EditLineAdorner(UIElement adornedElement) : base(adornedElement)
        { }
        /// <summary>
        /// DrawingLine reads TableInfo on every render, so it must be non-null before the adorner
        /// is drawn; after the one-argument constructor only a subclass can set it, as the property
        /// is protected.
        /// </summary>
        public EditLineAdorner(UIElement adornedElement, TableViewModel tableInfo) : base(adornedElement)
        {
            TableInfo = tableInfo;
        }

        protected TableViewModel TableInfo { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            DrawingLine(drawingContext);
        }

        private void DrawingLine(DrawingContext drawingContext)
        {
            double sumWidth = 0;

            //column
            for (int i = 0; i < TableInfo.TableColumns.Count - 1; i++)
            {
                // Only the gaps between columns get a line, so n columns give n-1 lines at running
                // width sums: widths 40, 60 and 80 put lines at x=40 and x=100.
                sumWidth += TableInfo.TableColumns[i].ColumnWidth;
                Point start = new Point(sumWidth, 0);
                // With the footer shown, these lines stop at the footer control's top edge, the
                // panel height minus its measured height; the adorned element must be a
                // DetailsTablePanel for this cast to work.
                Point end = new Point(sumWidth, AdornedElement.RenderSize.Height - (TableInfo.TableLayout.IsShowFooter ? (AdornedElement as DetailsTablePanel).CustomFooterControl.ActualHeight : 0));

                drawingContext.DrawLine(GetPen(TableInfo.TableBorder.VerticalLine), start, end);
            }

            //header-row
            double sumRowsHeight = (AdornedElement as DetailsTablePanel).CustomHeaderControl.ActualHeight;

            Point rowStart = new Point(0, sumRowsHeight);
            Point rowEnd = new Point(AdornedElement.RenderSize.Width, sumRowsHeight);

            drawingContext.DrawLine(GetPen(TableInfo.TableBorder.HeaderBottomLine), rowStart, rowEnd);

            //item-row
            for (int i = 1; i < TableInfo.TableLayout.RowCount; i++)
            {
                // Heights are summed from RowControls[1] onward, so RowCount 3 adds RowControls[1]
                // and RowControls[2] and draws two separators below the header line; RowControls
                // must hold at least RowCount entries.
                sumRowsHeight += (AdornedElement as DetailsTablePanel).RowControls[i].ActualHeight;

                rowStart = new Point(0, sumRowsHeight);
                rowEnd = new Point(AdornedElement.RenderSize.Width, sumRowsHeight);

                drawingContext.DrawLine(GetPen(TableInfo.TableBorder.ItemHorizontalLine), rowStart, rowEnd);
            }

            //footer-row
            if (TableInfo.TableLayout.IsShowFooter)
            {
                // RowControls needs at least two entries whenever the footer is shown, as this
                // reads the second-to-last one.
                sumRowsHeight += (AdornedElement as DetailsTablePanel).RowControls[(AdornedElement as DetailsTablePanel).RowControls.Count - 2].ActualHeight; //footerの一つ上をとる

                rowStart = new Point(0, sumRowsHeight);
                rowEnd = new Point(AdornedElement.RenderSize.Width, sumRowsHeight);

                drawingContext.DrawLine(GetPen(TableInfo.TableBorder.FooterTopLine), rowStart, rowEnd);


                //footer-column
                sumWidth = 0;
                // Footer columns have their own widths, so sumWidth restarts at 0 and these lines
                // cover only the footer band, from its measured top edge to the panel bottom.
                for (int i = 0; i < TableInfo.TableFooterColumns.Count - 1; i++)
                {
                    sumWidth += TableInfo.TableFooterColumns[i].ColumnWidth;
                    Point start = new Point(sumWidth, AdornedElement.RenderSize.Height - (AdornedElement as DetailsTablePanel).CustomFooterControl.ActualHeight);
                    Point end = new Point(sumWidth, AdornedElement.RenderSize.Height);

                    drawingContext.DrawLine(GetPen(TableInfo.TableBorder.VerticalLine), start, end);
                }
            }
        }

        private static Pen GetPen(LineArgsViewModel lineArgs)
        {
            Pen pen = new Pen();
            pen.Brush = lineArgs.LineBrush;

            // DashStyle lengths scale with thickness. None still draws a 1-unit line dashed 5 on,
            // 5 off, and Dot uses 2 on, 2 off. Thick is solid at 3 units, and any other value is
            // solid at 1 unit.
            switch (lineArgs.LineType)
            {
                case Domain.Model.LineType.None:
                    pen.Thickness = 1;
                    pen.DashStyle = new DashStyle(new DoubleCollection() { 5, 5 }, 0);
                    break;
                case Domain.Model.LineType.Dot:
                    pen.Thickness = 1;
                    pen.DashStyle = new DashStyle(new DoubleCollection() { 2, 2 }, 0);
                    break;
                case Domain.Model.LineType.Thick:
                    pen.Thickness = 3;
                    break;
                default:
                    pen.Thickness = 1;
                    break;
            }

            return pen;
        }
    }
}
