/*
 * Keeps a claims JWT fetched from the backend in browser sessionStorage and answers permission,
 * role and identity questions from its claims. Each claim getter goes through
 * TryGetClaimsAndSetIfNotSet. That method reads the stored token through JS interop and, when the
 * token is absent or expired, fetches a fresh one, stores it and reads again, so callers need no
 * prior setup call. IsAuthorized is a pure check over a given permission set. GetUserObjectId
 * reads a separate id-token entry from localStorage.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Newtonsoft.Json;
using Microsoft.JSInterop;

using BaseRazorClassLibrary.Routes;

namespace BaseRazorClassLibrary.Services;

public class ClaimsTokenService : IClaimsTokenService
{
    private readonly IJSRuntime _jsRuntime;
    /// <summary>
    /// This is the session storage key for the claims token, shared by the set, read and remove
    /// calls.
    /// </summary>
    private readonly string storageKeyName = "user_token";
    private readonly IHttpClientFactory _clientFactory;

    public ClaimsTokenService(IJSRuntime jsRuntime, IHttpClientFactory clientFactory)
    {
        _jsRuntime = jsRuntime;
        _clientFactory = clientFactory;
    }

    public async Task SetUserClaimsToken()
    {
        var claimsToken = await GetCurrentUserClaimsToken();

        // A failed or blank fetch leaves whatever value is already stored untouched.
        if (!string.IsNullOrWhiteSpace(claimsToken))
        {
            await StoreClaimsToken(claimsToken);
        }
    }

    public async Task UnsetUserClaimsToken()
    {
        await _jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", storageKeyName);
    }

    public async Task<IEnumerable<Claim>> TryGetClaimsAndSetIfNotSet()
    {
        var claims = await GetClaimsFromClaimsToken();

        // A null result covers both a missing and an expired token, so either case triggers one
        // refetch. If the refetch also yields nothing usable, an empty sequence is returned
        // instead of null.
        if (claims == null)
        {
            await SetUserClaimsToken();
            claims = await GetClaimsFromClaimsToken();
        }

        return claims ?? Enumerable.Empty<Claim>();
    }

    public async Task<HashSet<string>> GetPermissions()
    {
        var claims = await TryGetClaimsAndSetIfNotSet();

        // Claim type matching is exact and case-sensitive. Each Permissions claim contributes one
        // value, and duplicates collapse in the set.
        return claims.Where(x => x.Type.Equals("Permissions")).Select(x => x.Value).ToHashSet<string>();
    }

    public async Task<string> GetUserRole()
    {
        var claims = await TryGetClaimsAndSetIfNotSet();

        return claims.Where(x => x.Type.Equals("role")).FirstOrDefault()?.Value;
    }

    public async Task<string> GetUserId()
    {
        var claims = await TryGetClaimsAndSetIfNotSet();

        return claims.Where(x => x.Type.Equals("nameid")).FirstOrDefault()?.Value;
    }

    public async Task<Guid?> GetUserContextId()
    {
        var claims = await TryGetClaimsAndSetIfNotSet();

        Guid? userContextId = null;

        // Guid.Parse throws FormatException when the value is non-blank but not a GUID, while a
        // missing or blank claim gives null.
        var claim = claims.Where(x => x.Type.Equals("UserContextId")).FirstOrDefault();

        if (claim != null && !string.IsNullOrWhiteSpace(claim.Value))
        {
            userContextId = Guid.Parse(claim.Value);
        }

        return userContextId;
    }

    public async Task<Guid?> GetUserContextResellerId()
    {
        var claims = await TryGetClaimsAndSetIfNotSet();

        Guid? userContextResellerId = null;

        var claim = claims.FirstOrDefault(x => x.Type.Equals("UserContextResellerId"));

        if (claim != null && !string.IsNullOrWhiteSpace(claim.Value))
        {
            userContextResellerId = Guid.Parse(claim.Value);
        }

        return userContextResellerId;
    }

    /// <summary>
    /// Every required permission must be present, and then, if optional permissions are given, at
    /// least one of them must be too. With permissions {A,B}, required [A] plus optional [C,B]
    /// passes, optional [C] alone fails, and both arrays null or empty passes.
    /// </summary>
    public bool IsAuthorized(HashSet<string> permissions, string[] requiredPermissions = null,
        string[] optionalPermissions = null)
    {
        if (requiredPermissions is { Length: > 0 })
        {
            foreach (var permission in requiredPermissions)
            {
                if (!permissions.Contains(permission))
                {
                    return false;
                }
            }
        }

        if (optionalPermissions is { Length: > 0 })
        {
            foreach (var permission in optionalPermissions)
            {
                if (permissions.Contains(permission))
                {
                    return true;
                }
            }

            return false;
        }

        return true;
    }

    public async Task<Guid> GetUserObjectId()
    {
        var objectId = Guid.Empty;
        // The first localStorage key whose lowercase form contains "idtoken-" is taken. Guid.Empty
        // is returned whenever that key, its value or a usable homeAccountId is missing.
        var idTokenItemKey = (await _jsRuntime.InvokeAsync<IList<string>>
                ("blazorExtensions.getLocalStorageKeys", Array.Empty<object>()))
            .FirstOrDefault(x => x.ToLower().Contains("idtoken-"));

        if (idTokenItemKey == null)
        {
            return objectId;
        }

        var idToken = await _jsRuntime.InvokeAsync<string>("localStorage.getItem", idTokenItemKey);

        if (string.IsNullOrWhiteSpace(idToken))
        {
            return objectId;
        }

        var idTokenObj = JsonConvert.DeserializeObject<Dictionary<string, object>>(idToken);

        if (idTokenObj is not null && idTokenObj.ContainsKey("homeAccountId"))
        {
            var homeAccountId = idTokenObj["homeAccountId"].ToString();

            // Only the first 36 characters, the length of a hyphenated GUID, are parsed, so any
            // suffix is ignored. Shorter values leave Guid.Empty, and Guid.Parse throws if those
            // 36 characters are not a GUID.
            if (homeAccountId.Length >= 36)
            {
                objectId = Guid.Parse(homeAccountId[..36]);
            }
        }

        return objectId;
    }

    private async Task<IEnumerable<Claim>> GetClaimsFromClaimsToken()
    {
        var claimsToken = await _jsRuntime.InvokeAsync<string>
            ("sessionStorage.getItem", storageKeyName);

        if (!string.IsNullOrWhiteSpace(claimsToken))
        {
            var handler = new JwtSecurityTokenHandler();

            // ReadJwtToken only decodes the text and throws on a malformed token. The sole check
            // made here is that ValidTo, in UTC, is still in the future.
            var token = handler.ReadJwtToken(claimsToken);

            if (token.ValidTo > DateTime.UtcNow)
            {
                return token.Claims;
            }
        }

        return null;
    }

    private async Task StoreClaimsToken(string claimsToken)
    {
        await _jsRuntime.InvokeVoidAsync("sessionStorage.setItem", storageKeyName, claimsToken);
    }

    private async Task<string> GetCurrentUserClaimsToken()
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        string claimsToken = null;

        // On a non-success status the result stays null. Otherwise the whole response body is
        // taken as the token text.
        var response = await client.GetAsync("/v1/users/claimsToken");

        if (response.IsSuccessStatusCode)
        {
            claimsToken = await response.Content.ReadAsStringAsync();
        }

        return claimsToken;
    }
}
