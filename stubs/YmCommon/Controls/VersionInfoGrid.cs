// Stand-in for YmCommon's VersionInfoGrid control (outside code): a two-column name/value grid.
using System.Windows;
using System.Windows.Controls;

namespace Obtato.YmCommon.Controls
{
    public class VersionInfoGrid : Grid
    {
        public VersionInfoGrid()
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        }

        /// <summary>
        /// Adds one row: name on the left, value on the right.
        /// </summary>
        public void AddVersionInfo(string name, string value)
        {
            int row = RowDefinitions.Count;
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            AddCell(name, row, 0);
            AddCell(value, row, 1);
        }

        private void AddCell(string text, int row, int column)
        {
            TextBlock block = new TextBlock { Text = text, Margin = new Thickness(0, 2, 12, 2) };
            SetRow(block, row);
            SetColumn(block, column);
            Children.Add(block);
        }
    }
}
