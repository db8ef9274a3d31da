/*
 * Declares access to the user's claims and values derived from them; every member is asynchronous
 * except IsAuthorized, which checks a permission set the caller already holds.
 */
using System.Security.Claims;

namespace BaseRazorClassLibrary.Services;

public interface IClaimsTokenService
{
    Task SetUserClaimsToken();
    Task UnsetUserClaimsToken();
    Task<IEnumerable<Claim>> TryGetClaimsAndSetIfNotSet();
    Task<HashSet<string>> GetPermissions();
    Task<string?> GetUserRole();
    Task<string?> GetUserId();
    Task<Guid?> GetUserContextId();
    Task<Guid?> GetUserContextResellerId();
    bool IsAuthorized(HashSet<string> permissions, string[]? requiredPermissions = null, string[]? optionalPermissions = null);
    Task<Guid> GetUserObjectId();
}
