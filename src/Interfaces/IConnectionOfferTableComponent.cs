/*
 * Exposes a read-only offer table, its settable paged data and an asynchronous hook for changes to
 * that data.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Shared;

namespace BaseRazorClassLibrary.Interfaces
{
    public interface IConnectionOfferTableComponent
    {
        Table<ConnectionOfferViewModel> TableComponent { get; }
        PagedCollection<ConnectionOfferViewModel> PagedCollection { get; set; }
        Task OnPagedCollectionChanged();
    }
}
