/*
 * Builds order API routes; GetActiveOrders inserts a customers segment, giving
 * /v1/Orders/customers/{customerId}.
 */
namespace BaseRazorClassLibrary.Routes
{
    public static class OrdersEndpoints
    {
        public const string Base = "/v1/Orders";

        public static string ById(Guid orderId)
            => $"{Base}/{orderId}";
        public static string GetActiveOrders(Guid customerId)
            => $"{Base}/customers/{customerId}";
    }
}
