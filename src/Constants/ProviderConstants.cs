/*
 * Holds provider name strings; both match member names of the Providers enum.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class ProviderConstants
    {
        public const string MicrosoftProviderName = "Microsoft";
        public const string GenericProviderName = "Generic";
    }
}
