/*
 * Holds dashboard API paths; these repeat the base text literally, so changing Base leaves the
 * others untouched.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class DashboardEndpoints
    {
        public const string Base = "/v1/dashboard";
        public const string Summary = "/v1/dashboard/summary";
        public const string Carousel = "/v1/dashboard/carousel";
        public const string EditableCarousel = "/v1/dashboard/editable-carousel";
    }
}
