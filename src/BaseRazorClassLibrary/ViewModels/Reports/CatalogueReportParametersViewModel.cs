/*
 * Optional region that ReportFileViewModel.GetReportSuffix reads from catalogue report parameters.
 */
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.ViewModels.Reports
{
    public class CatalogueReportParametersViewModel
    {
        public CountryCodeViewModel? Region { get; set; }
    }
}
