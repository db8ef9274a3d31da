/*
 * Holds an API client's id, an optional expiry, an optional secret and the groups linked to it.
 */
using Microsoft.Extensions.Options;

namespace BaseRazorClassLibrary.ViewModels.Users
{
    public class ApiAccessViewModel
    {
        public Guid Id { get; set; }
        public Guid ClientId { get; set; }
        public DateTimeOffset? EndDateTime { get; set; }
        public string? ClientSecret { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add groups or enumerate without a null check.
        /// </summary>
        public IList<GroupViewModel> Groups { get; set; } = new List<GroupViewModel>();

    }
}
