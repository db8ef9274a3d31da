/*
 * Calls the authenticated API's user routes to list, create, update and delete users, read a
 * customer's users and collect all user groups. Optional arguments become query parameters only
 * when set. For example, resellerId is appended as a query value on several routes. GetUsers and
 * GetCustomerUsersWithAccess deserialize with GetFromJsonAsync. The write methods return the raw
 * response for the caller to inspect. The public GetGroups walks every page of the private paged
 * overload and returns one combined list.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Extensions;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels.Users;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Http.Json;

namespace BaseRazorClassLibrary.Services
{
    public class UsersService : IUsersService
    {
        /// <summary>
        /// Only the factory is kept; every call makes a new named client.
        /// </summary>
        private readonly IHttpClientFactory _clientFactory;

        public UsersService(IHttpClientFactory clientFactory)
        {
            _clientFactory = clientFactory;
        }

        /// <summary>
        /// Builds the user list query from whichever filters are present. The keys are distinct, so
        /// the Add calls cannot clash.
        /// </summary>
        public async Task<PagedCollection<UserViewModel>> GetUsers(int pageNumber, int pageSize, string? searchValue, SortFilter sortFilter, IList<GroupViewModel> filteredGroups, Guid? resellerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>
            {
                { "pageNumber", pageNumber.ToString() },
                { "pageSize", pageSize.ToString() }
            };

            if (!string.IsNullOrWhiteSpace(searchValue))
            {
                parameters.Add("searchValue", searchValue);
            }

            if (sortFilter != null)
            {
                parameters.Add("sortPropertyName", sortFilter.PropertyName);
                // The key is sent with this exact capitalization, with "True" or "False" from
                // bool.ToString().
                parameters.Add("AscendingOrder", sortFilter.AscendingOrder.ToString());
            }

            if (filteredGroups != null)
            {
                // Group names are joined with "|". For example, "Admins" and "Sales" give
                // "Admins|Sales", and an empty list sends an empty value. A null list sends no
                // groups parameter.
                parameters.Add("groups", string.Join("|", filteredGroups.Select(x => x.Name)));
            }

            if (resellerId.HasValue)
            {
                parameters.Add("resellerId", resellerId.Value.ToString());
            }

            return await client.GetFromJsonAsync<PagedCollection<UserViewModel>>(QueryHelpers.AddQueryString(UsersEndpoints.Base, parameters), cancellationToken);
        }

        /// <summary>
        /// Chooses the target route from the user's role. CSP users use a fixed path, resellers
        /// need resellerId, and customers need customerId plus an optional resellerId query.
        /// </summary>
        public async Task<HttpResponseMessage> CreateUser(UserViewModel user, Guid? resellerId, Guid? customerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var endpoint = string.Empty;
            if (user.Role.Equals(UserRole.CSP))
            {
                endpoint = "/v1/csp/users";
            }
            else if (user.Role.Equals(UserRole.Reseller))
            {
                // The null-forgiving operator only silences the compiler. A null resellerId makes
                // .Value throw InvalidOperationException.
                endpoint = UsersEndpoints.ResellerUserById(resellerId!.Value);
            }
            else if (user.Role.Equals(UserRole.Customer))
            {
                // customerId must be set for customer users, or .Value throws. resellerId is
                // optional here and only extends the query.
                endpoint = UsersEndpoints.CustomerUserByCustomerId(customerId!.Value);
                if (resellerId.HasValue)
                {
                    var query = new Dictionary<string, string>
                    {
                        { "resellerId", resellerId.Value.ToString() }
                    };
                    endpoint = QueryHelpers.AddQueryString(endpoint, query);
                }
            }

            return await client.PostAsJsonAsync(endpoint, user, cancellationToken);
        }

        public async Task<IList<GroupViewModel>> GetGroups(CancellationToken cancellationToken)
        {
            // Typed as IEnumerable so the AddFromPagedCollection extension can be chained onto it.
            var groups = new List<GroupViewModel>() as IEnumerable<GroupViewModel>;

            PagedCollection<GroupViewModel> pagedCollection;
            // Pages are 1-based and fetched 25 at a time.
            var pageNumber = 1;
            do
            {
                pagedCollection = await GetGroups(pageNumber, 25, cancellationToken);
                groups = groups.AddFromPagedCollection(pagedCollection);
                pageNumber++;
            }
            while (pagedCollection != null && pagedCollection.HasNextPage);

            return groups.ToList();
        }

        /// <summary>
        /// Updates the user addressed by email through PATCH, sending the view model as JSON. An
        /// optional resellerId is added to the query.
        /// </summary>
        public async Task<HttpResponseMessage> UpdateUser(string email, UserViewModel user, Guid? resellerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var endpoint = UsersEndpoints.UserByEmail(email);
            if (resellerId.HasValue)
            {
                var query = new Dictionary<string, string>
                {
                    { "resellerId", resellerId.Value.ToString() }
                };
                endpoint = QueryHelpers.AddQueryString(endpoint, query);
            }
            return await client.PatchAsJsonAsync(endpoint, user, cancellationToken);
        }

        public async Task<HttpResponseMessage> DeleteUser(UserViewModel user, Guid? resellerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            // The route is keyed by the view model's Email, so the email must be set before
            // calling.
            var endpoint = UsersEndpoints.UserByEmail(user.Email);
            if (resellerId.HasValue)
            {
                var query = new Dictionary<string, string>
                {
                    { "resellerId", resellerId.Value.ToString() }
                };
                endpoint = QueryHelpers.AddQueryString(endpoint, query);
            }
            return await client.DeleteAsync(endpoint, cancellationToken);
        }

        /// <summary>
        /// resellerId arrives here as a string; a null or whitespace value leaves it out of the
        /// query.
        /// </summary>
        public async Task<List<UserViewModel>> GetCustomerUsersWithAccess(Guid customerId, string resellerId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var endpoint = UsersEndpoints.CustomerUserByCustomerId(customerId);
            if (!string.IsNullOrWhiteSpace(resellerId))
            {
                var query = new Dictionary<string, string>
                {
                    { "resellerId", resellerId }
                };
                endpoint = QueryHelpers.AddQueryString(endpoint, query);
            }

            return await client.GetFromJsonAsync<List<UserViewModel>>(endpoint, cancellationToken);
        }

        /// <summary>
        /// Fetches one page of groups for the public GetGroups loop.
        /// </summary>
        private async Task<PagedCollection<GroupViewModel>> GetGroups(int pageNumber, int pageSize, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            var parameters = new Dictionary<string, string>
            {
                { "pageNumber", pageNumber.ToString() },
                { "pageSize", pageSize.ToString() }
            };

            return await client.GetFromJsonAsync<PagedCollection<GroupViewModel>>(
                QueryHelpers.AddQueryString("/v1/users/groups", parameters),
                cancellationToken);
        }
    }
}
