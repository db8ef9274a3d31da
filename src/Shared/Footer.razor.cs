/*
 * Supplies the partial Footer component with a fixed version string.
 */
using BaseRazorClassLibrary.ViewModels.TermsConditions;

namespace BaseRazorClassLibrary.Shared
{
    public partial class Footer
    {
        private string Version = "4.84.1";
    }
}
