/*
 * Holds one page of results with totals and, for token-based paging, a token for the next request.
 * Items starts as an empty list rather than null.
 */
namespace BaseRazorClassLibrary.Models
{
    public class PagedCollection<T>
    {
        public IEnumerable<T> Items { get; set; } = new List<T>();
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
        public bool HasNextPage { get; set; }
        public string? ContinuationToken { get; set; }
    }
}
