/*
 * Declares a correlation id getter and a setter for an API error model.
 */
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.Services
{
    public interface IHttpErrorDisplayService
    {
        string GetCorrelationId();

        void SetApiErrorResponseModel(ApiErrorResponseModel apiErrorResponseModel);
    }
}
