/*
 * Holds a report file's location and file name, both declared non-nullable.
 */
namespace BaseRazorClassLibrary.ViewModels.Reports
{
    public class ReportFileDownloadViewModel
    {
        public string FileLocation { get; set; } = null!;
        public string FileName { get; set; } = null!;
    }
}
