/*
 * Appends a paged collection's items to a sequence. Source is returned unchanged when it, the
 * collection or the items are null, or when the items are empty.
 */
using BaseRazorClassLibrary.Models;
using System.Collections.Generic;
using System.Linq;

namespace BaseRazorClassLibrary.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> AddFromPagedCollection<T>(this IEnumerable<T> source,
            PagedCollection<T>? pagedCollection)
        {
            if (source != null && pagedCollection != null && pagedCollection.Items != null && pagedCollection.Items.Any())
            {
                // Concat is lazy, so the page items are read only when the result is enumerated.
                source = source.Concat(pagedCollection.Items);
            }
            return source;
        }
    }
}
