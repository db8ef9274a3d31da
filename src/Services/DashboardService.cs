/*
 * Reads and updates the dashboard summary and image carousel through a named HTTP client. Reads
 * deserialize JSON with GetFromJsonAsync, which throws on a non-success status. The update builds
 * a multipart form whose indexed field names describe each panel and returns the raw response. A
 * HEAD request reports whether a carousel exists.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;

using BaseRazorClassLibrary.ViewModels.Dashboard;

using BaseRazorClassLibrary.Routes;

namespace BaseRazorClassLibrary.Services;

public class DashboardService : IDashboardService
{
    private readonly IHttpClientFactory _clientFactory;

    public DashboardService(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    public async Task<DashboardSummaryViewModel> GetDashboardSummary(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        return await client.GetFromJsonAsync<DashboardSummaryViewModel>("/v1/dashboard/summary", cancellationToken);
    }

    public async Task<List<CarouselPanelViewModel>> GetDashboardCarousel(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        return await client.GetFromJsonAsync<List<CarouselPanelViewModel>>("/v1/dashboard/carousel", cancellationToken);
    }

    public async Task<List<CarouselPanelViewModel>> GetDashboardEditableCarousel(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        return await client.GetFromJsonAsync<List<CarouselPanelViewModel>>("/v1/dashboard/editable-carousel",
            cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateDashboardCarousel(
        List<CarouselPanelUpdateViewModel> carouselPanels, CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        // Disposing the form after PutAsync completes also disposes the file contents added to it.
        using var requestContent = new MultipartFormDataContent();

        if (carouselPanels is not null && carouselPanels.Count > 0)
        {
            for (int i = 0; i < carouselPanels.Count; i++)
            {
                var panel = carouselPanels[i];

                // A panel without an Id counts as new and must upload an image, or an
                // ArgumentException is thrown. A panel with an Id sends only that Id. For a new
                // panel followed by an existing one, the fields are [0].ImageFile, [0].Link,
                // [0].ResellerAccess, [0].CustomerAccess, then [1].Id, [1].Link and so on.
                if (!panel.Id.HasValue)
                {
                    if (panel.ImageFile is null)
                    {
                        throw new ArgumentException("If panel has no id, image file must be set");
                    }

                    // The declared Size serves both as the read limit and as the buffer size.
                    // Convert.ToInt32 throws OverflowException when Size exceeds int.MaxValue.
                    var fileContent = new StreamContent(
                        panel.ImageFile.OpenReadStream(panel.ImageFile.Size),
                        Convert.ToInt32(panel.ImageFile.Size)
                    );

                    fileContent.Headers.Add("Content-Type", panel.ImageFile.ContentType);

                    requestContent.Add(fileContent, $"[{i}].{nameof(panel.ImageFile)}", panel.ImageFile.Name);
                }
                else
                {
                    requestContent.Add(new StringContent(panel.Id.Value.ToString()), $"[{i}].{nameof(panel.Id)}");
                }
                // A null Link is sent as an empty string.
                requestContent.Add(new StringContent(panel.Link ?? string.Empty), $"[{i}].{nameof(panel.Link)}");
                requestContent.Add(new StringContent(panel.ResellerAccess.ToString()), $"[{i}].{nameof(panel.ResellerAccess)}");
                requestContent.Add(new StringContent(panel.CustomerAccess.ToString()), $"[{i}].{nameof(panel.CustomerAccess)}");
            }
        }
        else
        {
            // With a null or empty list, a single empty part is added so the PUT still carries a
            // multipart body.
            requestContent.Add(new StringContent(string.Empty));
        }

        return await client.PutAsync("/v1/dashboard/carousel", requestContent, cancellationToken);
    }

    public async Task<bool> HasDashboardCarousel(CancellationToken cancellationToken)
    {
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");

        var request = new HttpRequestMessage(HttpMethod.Head, "/v1/dashboard/carousel");

        var res = await client.SendAsync(request, cancellationToken);

        // Any non-success status is reported as no carousel.
        return res.IsSuccessStatusCode;
    }
}
