/*
 * Holds three user role names, all as lowercase strings.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class UserRoles
    {
        public const string CSP = "csp";
        public const string Reseller = "reseller";
        public const string Customer = "customer";
    }
}
