/*
 * Holds the country rules validation path, '/v1/Validations/CountryRules'.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class ValidationsEndpoints
    {
        public const string Base = "/v1/Validations";
        public const string CountryRules = $"{Base}/CountryRules";
    }
}
