/*
 * Empty model class with no members, so it holds no data.
 */
namespace BaseRazorClassLibrary.Models
{
    public class AlertsBySeverityCountViewModel
    {
    }
}
