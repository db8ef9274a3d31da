/*
 * Builds user API routes: the base path, users under a reseller or a customer, and a user by
 * email.
 */
namespace BaseRazorClassLibrary.Routes;

public static class UsersEndpoints
{
    public const string Base = "/v1/users";

    public static string ResellerUserById(Guid resellerId)
        => $"{ResellersEndpoints.Base}/{resellerId}/users";

    public static string CustomerUserByCustomerId(Guid customerId)
        => $"{CustomersEndpoints.Base}/{customerId}/users";

    public static string UserByEmail(string email)
        => $"{Base}/{Uri.EscapeDataString(email)}";
}
