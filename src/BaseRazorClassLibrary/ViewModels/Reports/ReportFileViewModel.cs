/*
 * Report file record with a status, storage location, owning ids, report type and serialized
 * parameters. GetReportSuffix derives a region label from the parameters of catalogue reports.
 */
using BaseRazorClassLibrary.Enumerations;
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.ViewModels.Reports
{
    public class ReportFileViewModel
    {
        public FileStatus Status { get; set; }
        public string FileLocation { get; set; } = null!;
        public Guid Id { get; set; }
        public Guid? ProviderInstanceId { get; set; }
        public Guid? ResellerId { get; set; }
        public Guid? CustomerId { get; set; }
        public ReportType ReportType { get; set; }
        public string? ReportParameters { get; set; }
        public DateTime LastUpdate { get; set; }

        public string? GetReportSuffix()
        {
            // Only the four catalogue report types are parsed. Their ReportParameters JSON is
            // deserialized with Newtonsoft, and if it names a region, that region's Value is
            // returned. Any other type, a JSON null or a missing region gives null.
            if (ReportType.Equals(ReportType.LicenseCatalogue) ||
                ReportType.Equals(ReportType.SoftwareSubscriptionCatalogue) ||
                ReportType.Equals(ReportType.PerpetualSoftwareCatalogue) ||
                ReportType.Equals(ReportType.ReservationCatalogue))
            {
                var parameters = JsonConvert.DeserializeObject<CatalogueReportParametersViewModel>(this.ReportParameters!);

                if (parameters != null && parameters.Region != null)
                {
                    return parameters.Region.Value;
                }
            }

            return null;
        }
    }
}
