/*
 * Declares a nullable paged invoice list plus generating and downloading invoice line-item files,
 * both of which return raw HTTP responses; reseller and customer ids are optional scopes on every
 * call.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels.Invoices;

namespace BaseRazorClassLibrary.Services;

public interface IInvoicesService
{
    Task<PagedCollection<InvoiceViewModel>?> GetInvoices(Guid providerInstanceId, string invoiceType, int pageNumber, int pageSize, SortFilter sortFilter, Guid? resellerId, Guid? customerId, CancellationToken cancellationToken);
    Task<HttpResponseMessage> GenerateInvoiceLineItemsFile(Guid invoiceId, Guid? resellerId, Guid? customerId, string fileFormat, CancellationToken cancellationToken);
    Task<HttpResponseMessage> DownloadInvoiceLineItemsFile(Guid invoiceId, Guid? resellerId, Guid? customerId, CancellationToken cancellationToken);
}
