/*
 * Holds the text of an empty JSON object as a reusable constant.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class JsonConstants
    {
        public const string EmptyJsonAsString = "{}";
    }
}
