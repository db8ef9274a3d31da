namespace BaseRazorClassLibrary.ViewModels
{
    /// <summary>
    /// Error payload for display. Description and LocalizedDescription may be null, while Type and
    /// CorrelationId are declared non-nullable.
    /// </summary>
    public class ErrorResponseViewModel
    {
        /// <summary>
        /// Status code
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// Localized description
        /// </summary>
        public string? LocalizedDescription { get; set; }

        /// <summary>
        /// Service request ID
        /// </summary>
        public string CorrelationId { get; set; }
    }
}
