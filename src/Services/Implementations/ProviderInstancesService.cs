/*
 * Fetches the billing currencies of provider instances with one authenticated GET, whose route
 * comes from ProviderInstancesEndpoints. It returns null instead of throwing when the API answers
 * with a non-success status.
 */
using System.Net.Http.Json;
using BaseRazorClassLibrary.Routes;
using Spa.ViewModels.Providers;

namespace BaseRazorClassLibrary.Services;

public class ProviderInstancesService : IProviderInstancesService
{
    private readonly IHttpClientFactory _clientFactory;

    public ProviderInstancesService(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    public async Task<ProvidersInstancesBillingCurrenciesViewModel> GetProviderInstancesBillingCurrencies(CancellationToken cancellationToken)
    {
        var response = await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetAsync(ProviderInstancesEndpoints.GetProviderInstancesBillingCurrencies(), cancellationToken);

        // Only a success body is parsed as JSON; any other status gives null, which callers must
        // handle.
        if (response.IsSuccessStatusCode)
        {
            return await response.Content.ReadFromJsonAsync<ProvidersInstancesBillingCurrenciesViewModel>();
        }

        return null;
    }
}
