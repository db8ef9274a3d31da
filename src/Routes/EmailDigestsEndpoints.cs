/*
 * Holds the single email digests API base path.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class EmailDigestsEndpoints
    {
        public const string Base = "/v1/email-digests";
    }
}
