/*
 * Holds policy names through nameof, so renaming a constant also changes the string it carries.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class PolicyConstants
    {
        public const string IsMFAEnabled = nameof(IsMFAEnabled);
        public const string HasClaimsToken = nameof(HasClaimsToken);
        public const string HasTenantDomainCookie = nameof(HasTenantDomainCookie);
    }
}
