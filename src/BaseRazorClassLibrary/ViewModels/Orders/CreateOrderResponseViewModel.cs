/*
 * Carries the Guid id of an order in a create-order response.
 */
namespace BaseRazorClassLibrary.ViewModels.Orders
{
    public class CreateOrderResponseViewModel
    {
        public Guid OrderId { get; set; }
    }
}
