/*
 * Exposes a nullable reseller model and an asynchronous form check.
 */
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.Interfaces
{
    public interface IProviderReseller
    {
        public ProviderReseller? ProviderReseller { get; set; }
        Task<bool> IsFormValid();
    }
}
