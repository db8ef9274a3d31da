/*
 * Model wrapping one string value that holds a country code.
 */
namespace BaseRazorClassLibrary.Models
{
    public class CountryCodeViewModel
    {
        public string Value { get; set; }
    }
}
