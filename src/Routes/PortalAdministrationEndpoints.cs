/*
 * Holds portal administration API paths, each spelled out in full rather than built from Base, so
 * editing Base does not move them.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class PortalAdministrationEndpoints
    {
        public const string Base = "/v1/PortalAdministration";
        public const string Logo = "/v1/PortalAdministration/Logo";
        public const string BrandingLogo = "/v1/PortalAdministration/BrandingLogo";
        public const string PortalBranding = "/v1/PortalAdministration/PortalBranding";
        public const string AnnouncekitWidgetSlug = "/v1/PortalAdministration/AnnouncekitWidgetSlug";
        public const string InvoiceSettings = "/v1/PortalAdministration/InvoiceSettings";
        /// <summary>
        /// From here the paths use lowercase hyphenated segments, e.g. 'gdap-settings', while
        /// earlier ones use PascalCase; copy the exact text.
        /// </summary>
        public const string GdapSettings = "/v1/PortalAdministration/gdap-settings";
        public const string SupportWidgetSettings = "/v1/PortalAdministration/support-widget";
        public const string PortalDefaultSettings = "/v1/PortalAdministration/portal-defaults";
    }
}
