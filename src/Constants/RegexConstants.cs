/*
 * Holds anchored regex patterns for validation; for example the second accepts 'a_b-1' but rejects
 * an empty string or 65 characters.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class RegexConstants
    {
        public const string OnlyDigitsRegexPattern = @"^[0-9]+$";
        public const string OnlyAlphanumericWithUnderscoreAndHyphensRegexPattern = @"^[a-zA-Z0-9_-]{1,64}$";
        public const string EmailRegexPattern = @"^[a-zA-Z0-9_\.-]+@([a-zA-Z0-9-]+\.)+[a-zA-Z]{2,}$";
    }
}
