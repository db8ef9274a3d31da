/*
 * Model whose only member is a settable correlation id string for API errors.
 */
namespace BaseRazorClassLibrary.Models
{
    public class ApiErrorResponseModel
    {
        public string CorrelationId { get; set; }
    }
}
