/*
 * Carries one named business metric with free-form string properties, stamped with the version,
 * environment and application name inherited from TelemetryModel.
 */
namespace BaseRazorClassLibrary.Models
{
    public class BusinessMetricModel : TelemetryModel
    {
        public string Name { get; set; }
        public Dictionary<string, string> CustomProperties { get; set; }

        /// <summary>
        /// The dictionary reference is stored as given, so later changes the caller makes to it
        /// show in the model.
        /// </summary>
        public static BusinessMetricModel CreateNew(string name, Dictionary<string, string> customProperties, string version, string environment, string applicationName)
        {
            return new BusinessMetricModel { Name = name, CustomProperties = customProperties, Version = version, Environment = environment, ApplicationName = applicationName };
        }
    }
}
