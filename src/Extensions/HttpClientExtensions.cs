/*
 * Adds PatchAsJsonAsync, which serializes the body with Newtonsoft.Json into UTF-8
 * "application/json" content and sends it as a PATCH request.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.ViewModels;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Extensions
{
    public static class HttpClientExtensions
    {
        public static async Task<HttpResponseMessage> PatchAsJsonAsync(
            this HttpClient httpClient,
            string endpoint,
            object bodyParameters,
            CancellationToken cancellationToken = default)
        {
            var httpContent = new StringContent(JsonConvert.SerializeObject(bodyParameters), Encoding.UTF8, "application/json");

            // The response is returned whatever its status code, so checking for success is left
            // to the caller.
            return await httpClient.PatchAsync(
                endpoint,
                content: httpContent,
                cancellationToken);
        }
    }
}
