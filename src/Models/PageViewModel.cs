/*
 * Records one page view as a relative path and a full URI, plus the app fields from
 * TelemetryModel.
 */
namespace BaseRazorClassLibrary.Models
{
    public class PageViewModel : TelemetryModel
    {
        public string Name { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// The relative path goes into Name and the full uri into Url.
        /// </summary>
        public static PageViewModel CreateNew(string relativePath, string uri, string version, string environment, string applicationName)
        {
            return new PageViewModel { Name = relativePath, Url = uri, Version = version, Environment = environment, ApplicationName = applicationName };
        }
    }
}
