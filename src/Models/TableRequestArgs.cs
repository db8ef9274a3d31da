/*
 * Carries what a table requests: page number, page size and sort, plus an optional continuation
 * token and seek operation for token-based paging. CreateNew leaves both of those null.
 */
namespace BaseRazorClassLibrary.Models
{
    public class TableRequestArgs
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public SortFilter SortFilter { get; set; }
        public string? ContinuationToken { get; set; }
        public string? SeekOperation { get; set; }

        public static TableRequestArgs CreateNew(int pageNumber, int pageSize, SortFilter sortFilter)
        {
            return new TableRequestArgs { PageNumber = pageNumber, PageSize = pageSize, SortFilter = sortFilter };
        }
    }
}
