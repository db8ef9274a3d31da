/*
 * Holds string names for API exception categories; each value equals its own constant identifier,
 * so either spelling yields the same text.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class ApiExceptionTypes
    {
        public const string EntityAlreadyExistsException = "EntityAlreadyExistsException";
        public const string EntityNotFoundException = "EntityNotFoundException";
        public const string BlobFileUploadException = "BlobFileUploadException";
        public const string ValidationException = "ValidationException";
    }
}
