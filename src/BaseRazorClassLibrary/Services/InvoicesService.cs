/*
 * Wraps the invoice endpoints of a remote HTTP API: a paged invoice listing and a per-invoice
 * line-items file that is created by a POST and fetched by a GET on the same route. Each method
 * builds its request from its arguments alone and adds reseller and customer ids to the query or
 * body only when they are given. No state is kept between calls beyond the injected client
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels.Invoices;
using Microsoft.AspNetCore.WebUtilities;

namespace BaseRazorClassLibrary.Services
{
    public class InvoicesService(IHttpClientFactory clientFactory) : IInvoicesService
    {
        /// <summary>
        /// Each method asks the factory for the same named client on every call instead of keeping
        /// one instance in a field.
        /// </summary>
        private readonly IHttpClientFactory _clientFactory = clientFactory;

        public async Task<PagedCollection<InvoiceViewModel>> GetInvoices(Guid providerInstanceId, string invoiceType, int pageNumber, int pageSize, SortFilter sortFilter, Guid? resellerId, Guid? customerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var queryParameters = new Dictionary<string, string>
            {
                {"providerInstanceId", providerInstanceId.ToString()},
                {"invoiceType", invoiceType},
                {"pageNumber", pageNumber.ToString()},
                {"pageSize", pageSize.ToString()}
            };
            
            // With a null sort filter the API's default order applies, because no AscendingOrder
            // parameter is sent.
            if (sortFilter != null)
            {
                queryParameters.Add("AscendingOrder", sortFilter.AscendingOrder.ToString());
            }

            if (resellerId != null)
            {
                queryParameters.Add("resellerId", resellerId.Value.ToString());
            }
            if (customerId != null)
            {
                queryParameters.Add("customerId", customerId.Value.ToString());
            }

            // GetFromJsonAsync throws HttpRequestException on a non-success status, so callers get
            // an exception rather than a null page on errors.
            return await client.GetFromJsonAsync<PagedCollection<InvoiceViewModel>>(QueryHelpers.AddQueryString("/v1/Invoices", queryParameters), cancellationToken);
        }

        public async Task<HttpResponseMessage> GenerateInvoiceLineItemsFile(Guid invoiceId, Guid? resellerId, Guid? customerId, string fileFormat, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            // The anonymous object serializes with the web JSON defaults, so unset ids are sent as
            // JSON nulls rather than left out.
            var body = new
            {
                resellerId, customerId, fileFormat
            };
            // The raw response is returned unchecked, so the caller reads its status and content.
            var response = await client.PostAsJsonAsync(InvoicesEndpoint.InvoiceLineItemsFile(invoiceId), body, cancellationToken);
            return response;
        }

        public async Task<HttpResponseMessage> DownloadInvoiceLineItemsFile(Guid invoiceId, Guid? resellerId, Guid? customerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
            // With neither id given the dictionary stays empty and AddQueryString leaves the route
            // unchanged.
            var queryParameters = new Dictionary<string, string>();
            if (resellerId != null)
            {
                queryParameters.Add("resellerId", resellerId.Value.ToString());
            }
            if (customerId != null)
            {
                queryParameters.Add("customerId", customerId.Value.ToString());
            }

            // Uses the same route as GenerateInvoiceLineItemsFile, but as a GET with the ids in
            // the query instead of a POST body.
            var response = await client.GetAsync(QueryHelpers.AddQueryString(InvoicesEndpoint.InvoiceLineItemsFile(invoiceId), queryParameters), cancellationToken);
            return response;
        }
    }
}
