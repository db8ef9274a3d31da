/*
 * Holds a session storage key name as a shared constant.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class SessionStorageKeysConstants
    {
        public const string RESELLER_CUSTOM_DOMAIN = "ResellerCustomDomain";
    }
}
