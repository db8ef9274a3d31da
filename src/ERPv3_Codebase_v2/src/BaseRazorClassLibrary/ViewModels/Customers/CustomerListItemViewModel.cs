/*
 * Row data for a customer list, with every identifier kept as a string.
 */
namespace BaseRazorClassLibrary.ViewModels.Customers
{
    public class CustomerListItemViewModel
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Domain { get; set; }
        public string CompanyName { get; set; }
    }
}
