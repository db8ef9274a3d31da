/*
 * Holds configuration key names, each value equal to its constant name, for looking settings up by
 * key.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class ConfigurationConstants
    {
        public const string ApiUrl = "ApiUrl";
        public const string CPVApplicationId = "CPVApplicationId";
        public const string MicrosoftConsentUrlFormat = "MicrosoftConsentUrlFormat";
    }
}
