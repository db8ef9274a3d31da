/*
 * User management contract: paged listing filtered by search text, sort and groups. It also covers
 * creating, updating and deleting users, listing groups, and listing the users with access to a
 * customer.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels.Users;
using System.Net.Http;

namespace BaseRazorClassLibrary.Services;

public interface IUsersService
{
    /// <summary>
    /// The group filter is a list of GroupViewModel, the type GetGroups returns. resellerId is
    /// nullable.
    /// </summary>
    Task<PagedCollection<UserViewModel>> GetUsers(int pageNumber, int pageSize, string searchValue, SortFilter sortFilter, IList<GroupViewModel> filteredGroups, Guid? resellerId, CancellationToken cancellationToken);

    Task<HttpResponseMessage> CreateUser(UserViewModel user, Guid? resellerId, Guid? customerId, CancellationToken cancellationToken);

    Task<IList<GroupViewModel>> GetGroups(CancellationToken cancellationToken);

    Task<HttpResponseMessage> DeleteUser(UserViewModel user, Guid? resellerId, CancellationToken cancellationToken);

    /// <summary>
    /// The user is identified by a separate email argument alongside the updated view model.
    /// </summary>
    Task<HttpResponseMessage> UpdateUser(string email, UserViewModel user, Guid? resellerId, CancellationToken cancellationToken);

    Task<List<UserViewModel>> GetCustomerUsersWithAccess(Guid customerId, string resellerId, CancellationToken cancellationToken);
}
