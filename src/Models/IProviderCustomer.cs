/*
 * Exposes a nullable customer model, a synchronous form check and a method taking new country
 * validation rules.
 */
using BaseRazorClassLibrary.ViewModels;

namespace BaseRazorClassLibrary.Models
{
    public interface IProviderCustomer
    {
        ProviderCustomerViewModel? ProviderCustomer  { get; set; }
        bool IsFormValid();
        void UpdatedCountryValidationRules(CountryRules countryValidationRules);
    }
}
