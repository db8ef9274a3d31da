/*
 * Exposes one cancellable call that fetches the billing currencies of provider instances as a
 * single view model.
 */
using Spa.ViewModels.Providers;

namespace BaseRazorClassLibrary.Services;

public interface IProviderInstancesService
{
    Task<ProvidersInstancesBillingCurrenciesViewModel> GetProviderInstancesBillingCurrencies(CancellationToken cancellationToken);
}
