/*
 * Builds the customer API routes under /v1/Customers. Fixed constants cover collection-level
 * actions such as validations, relationships and GDAP roles. The other routes compose from
 * Customer(id), and user-level routes compose further from CustomerUsers(id). Some builders put
 * providerInstanceId in a query string rather than a path segment, so their result already
 * contains a '?'.
 */
namespace BaseRazorClassLibrary.Routes;

public static class CustomersEndpoints
{
    public const string Base = "/v1/Customers";
    /// <summary>
    /// All per-customer routes start here; for example, a customer id g gives /v1/Customers/g.
    /// </summary>
    public static string Customer(Guid id)
        => $"{Base}/{id}";

    public const string Validations = $"{Base}/validations";
    public const string ValidateDomain = $"{Base}/validations/domain";
    public const string ValidateAddress = $"{Base}/validations/address";

    public const string Relationships = $"{Base}/relationships";
    public const string DelegatedAdminRelationships = $"{Base}/delegated-admin-relationships";
    public const string RelationshipAcceptanceLink = $"{Base}/relationship-acceptance";

    public const string GdapRoles = $"{Base}/gdap-roles";

    public static string CustomerInternalIdentifier(Guid id)
        => Customer(id) + "/internal-identifier";

    public static string AccountInfo(Guid id)
        => Customer(id) + "/account-info";

    public static string UpdateMargins(Guid id, Guid providerInstanceId)
         => $"{Customer(id)}/margins/{providerInstanceId}";

    public static string UpdateMicrosoftCustomerAgreement(Guid id)
        => Customer(id) + "/microsoft-customer-agreement";

    public static string CustomerDomain(Guid id)
        => Customer(id) + "/microsoft-customer-domain";

    /// <summary>
    /// customerUserId is a string concatenated without escaping, so the caller passes a value that
    /// is already valid as a path segment. The result is
    /// /v1/Customers/{id}/users/{customerUserId}/reset-password.
    /// </summary>
    public static string ResetCustomerUserPassword(Guid id, string customerUserId)
        => CustomerUsers(id) + "/" + customerUserId + "/reset-password";

    public static string RetryProviderCustomerCreation(Guid id, Guid providerInstanceId)
        => Customer(id) + $"/provider-customers/{providerInstanceId}";

    public static string SyncProviderCustomer(Guid id, Guid providerInstanceId)
        => Customer(id) + $"/provider-customers/{providerInstanceId}/sync";

    public static string UpdateCustomerQualification(Guid id)
        => Customer(id) + "/microsoft-qualification";

    public static string CustomerUsers(Guid id)
        => Customer(id) + "/users";
    
    public static string GetAllCustomerUserRoles(Guid id)
        => Customer(id) + "/user-roles";

    public static string GetCustomerLicenses(Guid id)
        => Customer(id) + "/licenses";

    /// <summary>
    /// This method takes the user id as a Guid, unlike CustomerUser and ResetCustomerUserPassword,
    /// but builds the same /users/{userId} prefix.
    /// </summary>
    public static string CustomerUserLicenses(Guid id, Guid customerUserId)
        => CustomerUsers(id) + $"/{customerUserId}/licenses";

    public static string CustomerUser(Guid id, string customerUserId)
        => CustomerUsers(id) + "/" + customerUserId;

    public static string CustomerDomains(Guid id)
       => Customer(id) + "/domains";

    /// <summary>
    /// Two overloads share this name: this one gives the plain collection path, and the one taking
    /// providerInstanceId adds that id as a query parameter.
    /// </summary>
    public static string CustomerDelegatedAdminRelationships(Guid id)
        => Customer(id) + "/delegated-admin-relationships";

    public static string UpdateDelegatedAdminRelationships(Guid id, string relationshipId)
       => Customer(id) + "/delegated-admin-relationships/" + relationshipId;

    public static string CustomerDelegatedAdminRelationships(Guid id, Guid providerInstanceId)
      => Customer(id) + $"/delegated-admin-relationships?providerInstanceId={providerInstanceId}";

    /// <summary>
    /// This route is not customer-scoped: the relationship sits directly under the base, with
    /// providerInstanceId in the query, as in
    /// /v1/Customers/delegated-admin-relationships/{relationshipId}/access-assignments?providerInstanceId={p}.
    /// </summary>
    public static string DelegatedAdminRelationshipAccessAssignment(string relationshipId, Guid providerInstanceId)
        => $"{Base}/delegated-admin-relationships/{relationshipId}/access-assignments?providerInstanceId={providerInstanceId}";

    /// <summary>
    /// Has the same path as UpdateDelegatedAdminRelationships, with providerInstanceId added as a
    /// query value.
    /// </summary>
    public static string TermianteDelegatedAdminRelationship(Guid id, string relationshipId, Guid providerInstanceId)
       => Customer(id) + $"/delegated-admin-relationships/{relationshipId}?providerInstanceId={providerInstanceId}";

    public static string CustomerUserRoles(Guid id, Guid customerUserId)
              => CustomerUsers(id) + $"/{customerUserId}/user-roles";

    public static string ServiceManagementLinks(Guid id)
        => Customer(id) + "/service-management-links";

    public static string ProvidersInstances(Guid id)
       => Customer(id) + "/provider-instances";

    public static string GetCustomerCreatableProviderInstances(Guid id)
        => Customer(id) + "/creatable-provider-instances";

    public static string DirectRelationship(Guid id)
        => Customer(id) + "/direct-relationship";

    public static string HasDirectRelationship(Guid id)
        => Customer(id) + "/has-direct-relationship";

    public static string CreateUserLicensesReportFile(Guid id)
        => Customer(id) + $"/user-licenses-files";

    /// <summary>
    /// Here the provider instance is the final path segment, not a query value.
    /// </summary>
    public static string RemoveResellerRelationship(Guid id, Guid providerInstanceId)
        => $"{Customer(id)}/remove-reseller-relationship/{providerInstanceId}";
}
