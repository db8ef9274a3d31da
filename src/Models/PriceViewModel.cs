/*
 * Model wrapping a single decimal price value.
 */
namespace BaseRazorClassLibrary.Models
{
    public class PriceViewModel
    {
        public decimal Value { get; set; }
    }
}
