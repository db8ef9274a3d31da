/*
 * Same shape as the offer table contract but for subscriptions: a read-only table, settable paged
 * data and an asynchronous change hook.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Shared;

namespace BaseRazorClassLibrary.Interfaces
{
    public interface IConnectionSubscriptionTableComponent
    {
        Table<ConnectionSubscriptionViewModel> TableComponent { get; }
        PagedCollection<ConnectionSubscriptionViewModel> PagedCollection { get; set; }

        Task OnPagedCollectionChanged();
    }
}
