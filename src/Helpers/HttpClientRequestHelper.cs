using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using System.Threading;
using BaseRazorClassLibrary.ViewModels;
using BaseRazorClassLibrary.Exceptions;

namespace BaseRazorClassLibrary.Helpers
{
    public static class HttpClientRequestHelper
    {
        const string DefaultExceptionMessage = "An unknown error happened during the request";

        //This method adds DRYness to the app and avoids checking an error of Http messages everywhere

        /// <summary>
        /// Send an Http request validating result.
        /// </summary>
        public static async Task<HttpResponseMessage> ExecuteAsync(
            this HttpClient httpClient,
            HttpRequestMessage requestMessage,
            CancellationToken cancellationToken,
            bool allowNoContent = false,
            string customExceptionMessage = DefaultExceptionMessage)
        {
            // Send request and check response object exists.
            HttpResponseMessage responseMessage = await httpClient.SendAsync(requestMessage, cancellationToken);

            // allowNoContent only skips the null-Content check. Error status codes are still
            // handled below.
            if (responseMessage == null || (!allowNoContent && responseMessage.Content == null))
            {
                throw new Exception(customExceptionMessage);
            }

            // Request success, return response message
            if (responseMessage.IsSuccessStatusCode)
            {
                // The response is returned undisposed, and the caller owns it.
                return responseMessage;
            }
            
            // Try to get the error response object
            ErrorResponseViewModel? errorResponse = await responseMessage.Content.ReadErrorResponseAsync(cancellationToken);

            // Error controlled from the API.
            if (errorResponse != null)
            {
                // Callers can inspect ErrorResponse instead of parsing the message.
                throw new ApiErrorException(errorResponse);
            }

            // Reached when the error body parsed to null or was not valid JSON for
            // ErrorResponseViewModel.
            throw new Exception(customExceptionMessage);
        }

        /// <summary>
        /// Reads the API's error response, or null when the body is not one (empty, plain text or HTML).
        /// </summary>
        public static async Task<ErrorResponseViewModel?> ReadErrorResponseAsync(this HttpContent content, CancellationToken cancellationToken = default)
        {
            try
            {
                // Only JsonException becomes null. Cancellation and other failures propagate to
                // the caller.
                return await content.ReadFromJsonAsync<ErrorResponseViewModel>(cancellationToken);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
