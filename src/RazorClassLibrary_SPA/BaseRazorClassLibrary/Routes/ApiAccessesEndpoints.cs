/*
 * Builds API-access paths whose prefix depends on which of the reseller and customer scopes is
 * given.
 */
namespace BaseRazorClassLibrary.Routes;

public static class ApiAccessesEndpoints
{
    public const string Base = "/v1/ApiAccesses";

    /// <summary>
    /// The customer check comes first. Both ids give /v1/ApiAccesses/resellers/{r}/customers/{c},
    /// customer only gives .../customers/{c}, reseller only gives .../resellers/{r}, and neither
    /// gives the bare base. GetGenerateNewSecret appends to whichever of these applies.
    /// </summary>
    public static string GetBase(Guid? resellerId, Guid? customerId)
    {
        if (customerId != null)
        {
            if (resellerId != null)
            {
                return $"{Base}/resellers/{resellerId.Value}/customers/{customerId.Value}";
            }

            return $"{Base}/customers/{customerId.Value}";
        }

        if (resellerId != null)
        {
            return $"{Base}/resellers/{resellerId.Value}";
        }

        return $"{Base}";
    }

    public static string GetGenerateNewSecret(Guid? resellerId, Guid? customerId) => GetBase(resellerId, customerId) + "/generate-new-secret";
}
