/*
 * Splits table rows into pages, where the first page holds FirstFormItemRowCount rows and later
 * pages hold RestFormItemRowCount. With no footer delegate, the footer count is 0. For example, 25
 * data rows, 2 footer rows, first 10 and rest 15 give 1 + ceil((25 + 2 - 10) / 15) = 3 pages. With
 * rest 0, every page holds the first count: ceil(27 / 10) = 3 pages. GetUseRowCount goes the other
 * way: 3 pages give 10 + 2 * 15 = 40 rows.
 */
using System;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableRowCountArgs
    {
        /// <summary>
        /// The footer count is read through the delegate on each access, so it reflects the value
        /// at the time it is read, not at construction.
        /// </summary>
        private Func<int> _countFooterRow = () => 0;

        public TableRowCountArgs(int firstRowCount, int restRowCount, Func<int> CountFooterRow)
        {
            FirstFormItemRowCount = firstRowCount;
            RestFormItemRowCount = restRowCount;
            if (CountFooterRow != null)
                _countFooterRow = CountFooterRow;
        }

        public int FirstFormItemRowCount { get; private set; }
        public int RestFormItemRowCount { get; private set; }
        public int FormItemFooterRowCount { get { return _countFooterRow(); } }

        public int GetUsePageCount(int dataRowCount)
        {
            if (dataRowCount == 0) return 1;
            if (FirstFormItemRowCount == 0 && RestFormItemRowCount == 0) return 1;
            if (RestFormItemRowCount == 0)
                return (int)Math.Ceiling((decimal)(dataRowCount + FormItemFooterRowCount) / FirstFormItemRowCount);
            var page = (int)Math.Ceiling((decimal)(dataRowCount + FormItemFooterRowCount - FirstFormItemRowCount) / RestFormItemRowCount);
            // When the first page already holds everything, the quotient is zero or negative;
            // clamping it keeps the result at one page.
            return 1 + (page < 0 ? 0 : page);
        }

        public int GetUseRowCount(int pageCount)
        {
            if (RestFormItemRowCount == 0)
                return pageCount * FirstFormItemRowCount;
            return FirstFormItemRowCount + (pageCount - 1) * RestFormItemRowCount;
        }
    }
}
