/*
 * Holds the last API error response for display. GetCorrelationId returns an empty string when no
 * model is set or its id is blank.
 */
using BaseRazorClassLibrary.Models;

namespace BaseRazorClassLibrary.Services;

public class HttpErrorDisplayService : IHttpErrorDisplayService
{
    public ApiErrorResponseModel ApiErrorResponseModel { get; private set; }

    public string GetCorrelationId()
    {
        var correlationId = ApiErrorResponseModel?.CorrelationId;

        if (string.IsNullOrWhiteSpace(correlationId))
        {
            correlationId = string.Empty;
        }

        return correlationId;
    }

    public void SetApiErrorResponseModel(ApiErrorResponseModel apiErrorResponseModel)
    {
        ApiErrorResponseModel = apiErrorResponseModel;
    }
}
