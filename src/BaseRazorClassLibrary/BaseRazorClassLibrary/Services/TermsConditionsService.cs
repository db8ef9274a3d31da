/*
 * Calls the authenticated API's terms-and-conditions routes to upload a terms file, read the
 * active and pending versions and accept a version by id. Each method creates its own named
 * client. The upload and accept calls return the raw HttpResponseMessage for callers to check. The
 * two reads use GetFromJsonAsync, which throws HttpRequestException on a non-success status.
 */
using BaseRazorClassLibrary.Routes;
using BaseRazorClassLibrary.ViewModels.TermsConditions;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http.Json;

namespace BaseRazorClassLibrary.Services
{
    public class TermsConditionsService : ITermsConditionsService
    {
        private readonly IHttpClientFactory _clientFactory;

        public TermsConditionsService(IHttpClientFactory clientFactory)
        {
            _clientFactory = clientFactory;
        }

        /// <summary>
        /// Sends the browser file as a multipart form part named "termsFile", carrying the file's
        /// own name and content type.
        /// </summary>
        public async Task<HttpResponseMessage> UpdateTermsAndConditionsFile(IBrowserFile termsConditionsFile, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

            // The form content is disposed when the method returns, after the response has been
            // received.
            using var content = new MultipartFormDataContent();
            // With a null file, an empty multipart form is still posted.
            if (termsConditionsFile != null)
            {
                // The stream's size limit is set to the file's own size, so the reader does not
                // reject it as too large. Convert.ToInt32 throws OverflowException for a size
                // above int.MaxValue.
                var fileContent = new StreamContent(termsConditionsFile.OpenReadStream(termsConditionsFile.Size), Convert.ToInt32(termsConditionsFile.Size));
                fileContent.Headers.Add("Content-Type", termsConditionsFile.ContentType);
                content.Add(fileContent, "termsFile", termsConditionsFile.Name);
            }

            return await client.PostAsync("/v1/terms-conditions", content, cancellationToken);
        }

        public async Task<TermsConditionsViewModel> GetActiveTermsConditions(CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
            return await client.GetFromJsonAsync<TermsConditionsViewModel>("/v1/terms-conditions/active", cancellationToken);
        }

        public async Task<TermsConditionsViewModel> GetPendingTermsConditions(CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
            return await client.GetFromJsonAsync<TermsConditionsViewModel>("/v1/terms-conditions/pending", cancellationToken);
        }

        public async Task<HttpResponseMessage> AcceptTermsConditions(Guid termsConditionsId, CancellationToken cancellationToken)
        {
            var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
            // Acceptance is a POST with no body; the version id is carried in the route.
            return await client.PostAsync(TermsConditionsEndpoints.TermsAcceptance(termsConditionsId), null, cancellationToken);
        }
    }
}
