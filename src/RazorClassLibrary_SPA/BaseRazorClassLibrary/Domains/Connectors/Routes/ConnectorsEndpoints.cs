/*
 * Builds paths under /v1/connectors; for example, a connector byte id of 5 gives /v1/connectors/5.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class ConnectorsEndpoints
    {
        public const string Base = "/v1/connectors";

        public static string Connector(byte id)
            => Base + "/" + id;
    }
}
