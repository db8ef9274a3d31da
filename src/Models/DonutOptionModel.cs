/*
 * One donut chart entry: its label, color string and decimal value.
 */
namespace BaseRazorClassLibrary.Models
{
    public class DonutOptionModel
    {
        public string Label { get; set; }
        public string Color { get; set; }
        public decimal Value { get; set; }
    }
}
