/*
 * Customer counterpart of the offer and subscription table contracts: the table is get-only while
 * callers can replace the paged data.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Models.Connectors;
using BaseRazorClassLibrary.Shared;

namespace BaseRazorClassLibrary.Interfaces
{
    public interface IConnectorConnectionCustomerTableComponent
    {
        Table<ConnectionCustomerViewModel> TableComponent { get; }
        PagedCollection<ConnectionCustomerViewModel> PagedCollection { get; set; }

        Task OnPagedCollectionChanged();
    }
}
