/*
 * Holds paging state for a list: rows per page, zero-based current page, total row count and the
 * selected row.
 */
namespace Core.Model
{
    /// <summary>
    /// 分頁資訊：每頁筆數、目前頁數（由 0 起算）、總筆數與選取列。
    /// </summary>
    public class PageBar
    {
        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public int ItemsCount { get; set; }

        public int SelectedIndex { get; set; }
    }
}
