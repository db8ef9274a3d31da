/*
 * Covers the branches that service calls depend on. These include reading every page of resellers
 * and caching a reseller's custom domain in session storage. They also include reusing or
 * refetching the stored claims token, and checking permissions. The rest are the route a new user
 * is posted to, continuation-token paging, lookups that find nothing, and turning an API error
 * into an exception. Each test starts and disposes its own StandIn API, and most count or match
 * the calls recorded in api.Requests. BrowserStorage holds the values the session-storage and
 * claims-token services read, so tests can inspect or plant entries in it directly.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Exceptions;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Services.Connectors;
using BaseRazorClassLibrary.ViewModels.Users;
using Microsoft.Extensions.Configuration;

namespace BaseRazorClassLibrary.Tests.Services;

/// <summary>The branches the service jobs rest on.</summary>
public class ServiceBranchesTests
{
    private static readonly Guid ConnectionId = Guid.Parse("e0000000-0000-4000-8000-000000000001");

    [Fact]
    public async Task GetAllResellers_reads_every_page()
    {
        // Thirty resellers, built into one JSON array.
        var resellers = string.Join(",", Enumerable.Range(1, 30).Select(i => $$"""{ "companyName": "Reseller {{i}}" }"""));
        await using var api = StandIn.Start($$"""{ "/v1/Resellers": [ {{resellers}} ] }""");
        var service = new ResellersService(api.ClientFactory, new ConfigurationBuilder().Build(), new SessionStorageService(new BrowserStorage()));

        var all = await service.GetAllResellers(CancellationToken.None);

        Assert.Equal(30, all.Count);
        Assert.Equal("Reseller 30", all[^1].CompanyName);
        // GetAllResellers requests more than one page and stops after the second, so all thirty
        // come back from two requests.
        Assert.Equal(2, api.Requests.Count(r => r.StartsWith("GET /v1/Resellers?pageNumber=")));
    }

    [Fact]
    public async Task Reseller_custom_domain_comes_from_session_storage_before_the_api()
    {
        var resellerId = Guid.NewGuid();
        var otherResellerId = Guid.NewGuid();
        await using var api = StandIn.Start($$"""
            { "/v1/Resellers": [ { "id": "{{resellerId}}", "customDomain": { "customDomain": "portal.contoso.com" } },
                                 { "id": "{{otherResellerId}}", "customDomain": { "customDomain": "portal.fabrikam.com" } } ] }
            """);
        var storage = new BrowserStorage();
        var service = new ResellersService(api.ClientFactory, new ConfigurationBuilder().Build(), new SessionStorageService(storage));

        // The first lookup goes to the API and stores the domain under ResellerCustomDomain
        // followed by the reseller id.
        Assert.Equal("portal.contoso.com", await service.GetResellerCustomDomainById(resellerId, CancellationToken.None));
        Assert.Equal("portal.contoso.com", storage.Items[$"ResellerCustomDomain{resellerId}"]);

        // Planting a different value proves the next read comes from storage: it returns the
        // planted domain, and the API still counts one request.
        storage.Items[$"ResellerCustomDomain{resellerId}"] = "cached.contoso.com";
        Assert.Equal("cached.contoso.com", await service.GetResellerCustomDomainById(resellerId, CancellationToken.None));
        Assert.Single(api.Requests);

        // Storage keys are per reseller, so another id still goes to the API.
        Assert.Equal("portal.fabrikam.com", await service.GetResellerCustomDomainById(otherResellerId, CancellationToken.None));
    }

    [Fact]
    public async Task Claims_token_is_fetched_when_none_is_stored_or_the_stored_one_expired()
    {
        await using var api = StandIn.Start("""{ "claims": { "role": "customer", "nameid": "u1" } }""");
        var storage = new BrowserStorage();
        var service = new ClaimsTokenService(storage, api.ClientFactory);

        // With no user_token stored, the first call fetches the claims token and stores it.
        Assert.Equal("customer", await service.GetUserRole());
        Assert.NotNull(storage.Items["user_token"]);
        Assert.Equal("customer", await service.GetUserRole());
        Assert.Single(api.Requests); // the stored token served the second call

        // A token whose validity ended an hour ago. Once stored as user_token, it is replaced by a
        // fresh fetch, so the role comes from the API and not from its csp claim.
        var expired = new JwtSecurityToken(claims: new[] { new Claim("role", "csp") }, notBefore: DateTime.UtcNow.AddHours(-2), expires: DateTime.UtcNow.AddHours(-1));
        storage.Items["user_token"] = new JwtSecurityTokenHandler().WriteToken(expired);
        Assert.Equal("customer", await service.GetUserRole());
        Assert.Equal(2, api.Requests.Count());
    }

    [Fact]
    public async Task Claims_are_empty_when_no_claims_token_can_be_had()
    {
        // The claims-token route fails with 500.
        await using var api = StandIn.Start("""{ "errors": { "GET /v1/users/claimsToken": { "statusCode": 500 } } }""");
        var service = new ClaimsTokenService(new BrowserStorage(), api.ClientFactory);

        // Without a token, permissions are empty and the role is null. Nothing gets stored, so
        // each call requests again, two requests in all.
        Assert.Empty(await service.GetPermissions());
        Assert.Null(await service.GetUserRole());
        Assert.Equal(2, api.Requests.Count());
    }

    [Fact]
    public void IsAuthorized_needs_every_required_and_one_optional_permission()
    {
        // IsAuthorized works only on the set it is given, so no client factory is needed.
        var service = new ClaimsTokenService(new BrowserStorage(), null!);
        var permissions = new HashSet<string> { "User.View", "User.Create" };

        // With neither list given, any set passes.
        Assert.True(service.IsAuthorized(permissions));
        Assert.True(service.IsAuthorized(permissions, new[] { "User.View", "User.Create" }));
        // Every required permission must be present, and User.Delete is missing.
        Assert.False(service.IsAuthorized(permissions, new[] { "User.View", "User.Delete" }));
        // From the optional list, one present permission is enough: User.Create suffices.
        Assert.True(service.IsAuthorized(permissions, null, new[] { "User.Delete", "User.Create" }));
        // Both lists apply together: the required one is met, but no optional permission is
        // present, so it fails.
        Assert.False(service.IsAuthorized(permissions, new[] { "User.View" }, new[] { "User.Delete" }));
    }

    [Fact]
    public async Task CreateUser_posts_to_the_route_of_the_users_role()
    {
        var resellerId = Guid.NewGuid();
        var customerId = Guid.NewGuid();
        await using var api = StandIn.Start();
        var service = new UsersService(api.ClientFactory);

        // The user's role picks the route. CSP users need no ids; reseller users carry the
        // reseller id in the path. Customer users carry the customer id in the path and the
        // reseller id in the query.
        await service.CreateUser(new UserViewModel { Email = "a@csp.com", Role = UserRole.CSP }, null, null, CancellationToken.None);
        await service.CreateUser(new UserViewModel { Email = "b@reseller.com", Role = UserRole.Reseller }, resellerId, null, CancellationToken.None);
        await service.CreateUser(new UserViewModel { Email = "c@customer.com", Role = UserRole.Customer }, resellerId, customerId, CancellationToken.None);

        Assert.Equal(new[]
        {
            "POST /v1/csp/users",
            $"POST /v1/Resellers/{resellerId}/users",
            $"POST /v1/Customers/{customerId}/users?resellerId={resellerId}"
        }, api.Requests);
        // The customer user's body is stored under its route without the query.
        Assert.Equal("c@customer.com", api.Api.Get($"/v1/Customers/{customerId}/users")![0]!["email"]!.ToString());
    }

    [Fact]
    public async Task Connection_pages_follow_the_continuation_token_header()
    {
        var offers = string.Join(",", Enumerable.Range(1, 5).Select(i => $$"""{ "offerName": "Offer {{i}}" }"""));
        await using var api = StandIn.Start($$"""{ "/v1/connectors/connections/{{ConnectionId}}/offers": [ {{offers}} ] }""");
        var service = new ConnectionOfferService(api.ClientFactory);

        // Page 2 of size 2, with continuation token "2". The expected items are Offer 3 and Offer
        // 4, and the next token "4" is read from the continuation-token header.
        var page = await service.GetConnectionOffersAsync(ConnectionId, 2, null, 2, "2", true, CancellationToken.None);

        Assert.Equal(new[] { "Offer 3", "Offer 4" }, page.Items.Select(o => o.OfferName));
        Assert.Equal("4", page.ContinuationToken);
    }

    [Fact]
    public async Task Connection_mappings_that_are_not_found_are_null()
    {
        await using var api = StandIn.Start();

        // With nothing seeded, both mapping lookups return null instead of throwing.
        Assert.Null(await new ConnectionCustomerService(api.ClientFactory).GetCustomerConnectionMappingAsync(ConnectionId, Guid.NewGuid(), CancellationToken.None));
        Assert.Null(await new ConnectionOfferService(api.ClientFactory).GetOfferConnectionMappingAsync(ConnectionId, Guid.NewGuid(), "commercial", "oneyear", "monthly", CancellationToken.None));
    }

    [Fact]
    public async Task ExecuteAsync_throws_the_apis_error()
    {
        await using var api = StandIn.Start("""
            { "errors": { "GET /v1/connectors": { "statusCode": 409, "type": "EntityAlreadyExistsException", "description": "Already there", "correlationId": "corr-9" } } }
            """);
        // ExecuteAsync is an extension on HttpClient, called here on the authenticated named
        // client.
        var client = api.ClientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var error = await Assert.ThrowsAsync<ApiErrorException>(() => client.ExecuteAsync(new HttpRequestMessage(HttpMethod.Get, "/v1/connectors"), CancellationToken.None));

        // Type, correlation id and status code are copied into ErrorResponse, and the description
        // becomes the exception message.
        Assert.Equal(("EntityAlreadyExistsException", "corr-9", 409), (error.ErrorResponse.Type, error.ErrorResponse.CorrelationId, error.ErrorResponse.StatusCode));
        Assert.Equal("Already there", error.Message);
    }
}
