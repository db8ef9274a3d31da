/*
 * Wraps a settable list of billing currency strings, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Spa.ViewModels.Providers;

public class ProvidersInstancesBillingCurrenciesViewModel
{
	public List<string> BillingCurrencies { get; set; }
}
