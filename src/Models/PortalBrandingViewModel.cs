/*
 * Portal branding strings: the company logo URL, the page title and the favicon URL.
 */
namespace BaseRazorClassLibrary.Models
{
    public class PortalBrandingViewModel
    {
        public string CompanyLogoUrl { get; set; }
        public string PageTitle { get; set; }
        public string FaviconUrl { get; set; }
    }
}
