/*
 * Empty model class with no members, so it carries no data.
 */
namespace BaseRazorClassLibrary.Models
{
    public class InvoiceSettings
    {
    }
}
