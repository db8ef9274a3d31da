/*
 * Holds relative paths for the not-found, forbidden and service-error pages.
 */
namespace BaseRazorClassLibrary.Routes;

public static class ErrorPageRoutes
{
    public const string NotFoundPage = "/PageNotFound";
    public const string ForbiddenPage = "/Forbidden";
    public const string ServiceErrorPage = "/ServiceError";
}
