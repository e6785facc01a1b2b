/*
 * Draws the same table lines as EditLineAdorner in the same order, but places rows and the footer
 * band from the configured RowHeight values in the TableViewModel rather than from measured
 * controls, so only the adorned element's RenderSize is read from the view.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class InnerLineAdorner : Adorner
    {
        public InnerLineAdorner(System.Windows.UIElement adornedElement) : base(adornedElement)
        { }
        public InnerLineAdorner(UIElement adornedElement, TableViewModel tableInfo) : base(adornedElement)
        {
            TableInfo = tableInfo;
        }

        /// <summary>
        /// Unlike EditLineAdorner, TableInfo has a public setter, so it can be assigned after the
        /// one-argument constructor; it must be non-null before the first render.
        /// </summary>
        public TableViewModel TableInfo { get; set; }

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
                // Column lines sit at running width sums between columns, so n columns give n-1
                // lines.
                sumWidth += TableInfo.TableColumns[i].ColumnWidth;
                Point start = new Point(sumWidth, 0);
                // With the footer shown, lines stop above a band whose height is the footer row's
                // configured RowHeight.
                Point end = new Point(sumWidth, AdornedElement.RenderSize.Height - (TableInfo.TableLayout.IsShowFooter ? TableInfo.TableFooterRow.TableRowLayout.RowHeight : 0));

                drawingContext.DrawLine(GetPen(TableInfo.TableBorder.VerticalLine), start, end);
            }

            //header-row
            double sumRowsHeight = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;

            Point rowStart = new Point(0, sumRowsHeight);
            Point rowEnd = new Point(AdornedElement.RenderSize.Width, sumRowsHeight);

            drawingContext.DrawLine(GetPen(TableInfo.TableBorder.HeaderBottomLine), rowStart, rowEnd);

            //item-row
            for (int i = 1; i < TableInfo.TableLayout.RowCount; i++)
            {
                // Every item row is taken as the same height: a header of 20, item height 15 and
                // RowCount 3 give separators at y=35 and y=50.
                sumRowsHeight += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;

                rowStart = new Point(0, sumRowsHeight);
                rowEnd = new Point(AdornedElement.RenderSize.Width, sumRowsHeight);

                drawingContext.DrawLine(GetPen(TableInfo.TableBorder.ItemHorizontalLine), rowStart, rowEnd);
            }


            //footer-row
            if (TableInfo.TableLayout.IsShowFooter)
            {
                // The footer top line goes one more item-row height down, y=65 in that example.
                sumRowsHeight += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;

                rowStart = new Point(0, sumRowsHeight);
                rowEnd = new Point(AdornedElement.RenderSize.Width, sumRowsHeight);

                drawingContext.DrawLine(GetPen(TableInfo.TableBorder.FooterTopLine), rowStart, rowEnd);


                //footer-column
                sumWidth = 0;
                for (int i = 0; i < TableInfo.TableFooterColumns.Count - 1; i++)
                {
                    sumWidth += TableInfo.TableFooterColumns[i].ColumnWidth;
                    // Footer column lines span the configured footer height at the panel bottom,
                    // with widths summed afresh from TableFooterColumns.
                    Point start = new Point(sumWidth, AdornedElement.RenderSize.Height - TableInfo.TableFooterRow.TableRowLayout.RowHeight);
                    Point end = new Point(sumWidth, AdornedElement.RenderSize.Height);

                    drawingContext.DrawLine(GetPen(TableInfo.TableBorder.VerticalLine), start, end);
                }
            }
        }

        private static Pen GetPen(LineArgsViewModel lineArgs)
        {
            Pen pen = new Pen();
            pen.Brush = lineArgs.LineBrush;

            // The mapping matches EditLineAdorner: None is dashed 5 on, 5 off, Dot is 2 on, 2 off,
            // Thick is a solid 3, and anything else is a solid 1.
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
