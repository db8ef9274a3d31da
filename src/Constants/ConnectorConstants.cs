/*
 * Holds one connector name as a shared string constant.
 */
namespace BaseRazorClassLibrary.Constants
{
    public static class ConnectorConstants
    {
        public const string AutotaskConnectorName = "Autotask";
    }
}
