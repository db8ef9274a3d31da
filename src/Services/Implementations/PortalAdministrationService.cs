/*
 * Gives the UI typed calls to the portal administration endpoints of a backend API, each method
 * creating a client from the injected factory by name and sending one request. Logo and branding
 * reads use the client registered under the unauthenticated name, while settings reads and writes
 * use an authenticated one. Update methods return the raw HttpResponseMessage, so callers check
 * the status themselves. Reads handle failure in different ways: GetFromJsonAsync calls throw on a
 * non-success status, the support-widget and portal-defaults reads return null, and the
 * announcement slug read catches every exception.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using BaseRazorClassLibrary.Models;
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.Services;

public class PortalAdministrationService : IPortalAdministrationService
{
    private readonly IHttpClientFactory _clientFactory;

    public PortalAdministrationService(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    public async Task<string> GetLogoUrl()
    {
        // Returns the body as raw text for use as the logo URL; no JSON decoding is applied and
        // the status code is not inspected here.
        var response = await _clientFactory.CreateClient("CloudCockpitAPIUnauthenticatedClient").GetAsync("/v1/PortalAdministration/Logo");
        return await response.Content.ReadAsStringAsync();
    }

    public async Task<string> GetBrandingLogoUrl()
    {
        var response = await _clientFactory.CreateClient("CloudCockpitAPIUnauthenticatedClient").GetAsync("/v1/PortalAdministration/BrandingLogo");
        return await response.Content.ReadAsStringAsync();
    }

    public async Task<PortalBrandingViewModel> GetPortalBranding()
    {
        var response = await _clientFactory.CreateClient("CloudCockpitAPIUnauthenticatedClient").GetAsync("/v1/PortalAdministration/PortalBranding");
        // Decodes with Newtonsoft rather than System.Text.Json, so the view model's property
        // matching follows Newtonsoft rules, which are case-insensitive by default.
        return JsonConvert.DeserializeObject<PortalBrandingViewModel>(await response.Content.ReadAsStringAsync());
    }

    public async Task<HttpResponseMessage> UpdatePortalBranding(ImageFile companyLogo, ImageFile favicon, ImageFile loginPageFooterImage, bool removeLoginPageFooterImage, string pageTitle, string themePrimaryColor, CancellationToken cancellationToken)
    {
        // The form is disposed when the method returns, after PostAsync has completed. That also
        // disposes the StreamContent parts and their file streams, so it must not be disposed
        // earlier.
        HttpClient client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient");
        using MultipartFormDataContent form = new MultipartFormDataContent();

        // Each image part is added only when a file was picked. The part name (companyLogo,
        // favicon, loginPageFooterImage) is the form field the server binds, and the ImageFile's
        // Name is sent as the file name.
        if (companyLogo.File != null)
        {
            // The file's own Size is passed both when opening the read stream and as the
            // StreamContent buffer size, so a 200,000-byte file is read with a 200,000-byte
            // buffer.
            var companyLogoContent = new StreamContent(companyLogo.File.OpenReadStream(companyLogo.File.Size), Convert.ToInt32(companyLogo.File.Size));
            // StreamContent carries no content type of its own, so the type reported for the
            // picked file is copied onto the part.
            companyLogoContent.Headers.Add("Content-Type", companyLogo.File.ContentType);
            form.Add(companyLogoContent, "companyLogo", companyLogo.Name);
        }

        if (favicon.File != null)
        {
            var faviconContent = new StreamContent(favicon.File.OpenReadStream(favicon.File.Size), Convert.ToInt32(favicon.File.Size));
            faviconContent.Headers.Add("Content-Type", favicon.File.ContentType);
            form.Add(faviconContent, "favicon", favicon.Name);
        }

        if (loginPageFooterImage.File != null)
        {
            var loginPageFooterImageContent = new StreamContent(loginPageFooterImage.File.OpenReadStream(loginPageFooterImage.File.Size), Convert.ToInt32(loginPageFooterImage.File.Size));
            loginPageFooterImageContent.Headers.Add("Content-Type", loginPageFooterImage.File.ContentType);
            form.Add(loginPageFooterImageContent, "loginPageFooterImage", loginPageFooterImage.Name);
        }

        // Always sent as bool text "True" or "False", so the server gets an explicit choice even
        // when no footer file is uploaded.
        form.Add(new StringContent(removeLoginPageFooterImage.ToString()), "RemoveLoginPageFooterImage");

        // A null title omits the field entirely, while an empty string is non-null and is still
        // sent as an empty value; the same holds for the colour below.
        if (pageTitle != null)
        {
            form.Add(new StringContent(pageTitle), "PageTitle");
        }

        if (themePrimaryColor != null)
        {
            form.Add(new StringContent(themePrimaryColor), "ThemePrimaryColor");
        }

        return await client.PostAsync("/v1/PortalAdministration/PortalBranding", form, cancellationToken);
    }

    public async Task<string> GetAnnouncekitWidgetSlug()
    {
        string slug = null;

        // Uses the no-error-handling client, and any exception from the request is caught below,
        // so a failure of any kind gives null instead of reaching the caller.
        var client = _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedNoErrorHandlingClient");

        try
        {
            var response = await client.GetAsync("/v1/PortalAdministration/AnnouncekitWidgetSlug");

            // Only a success status returns the body text; any other status falls through to
            // return the still-null slug.
            if (response.IsSuccessStatusCode)
                return await response.Content.ReadAsStringAsync();
        }
        catch
        {
            // placeholder, needed so that no error is thrown
        }

        return slug;
    }

    public async Task<InvoiceSettings> GetInvoiceSettings(CancellationToken cancellationToken)
    {
        // GetFromJsonAsync throws HttpRequestException on a non-success status, so callers see
        // failures as exceptions here, unlike the support-widget and portal-defaults reads.
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetFromJsonAsync<InvoiceSettings>("/v1/PortalAdministration/InvoiceSettings", cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateInvoiceSettings(InvoiceSettings invoiceSettings, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PutAsJsonAsync($"/v1/PortalAdministration/InvoiceSettings", invoiceSettings, cancellationToken);
    }

    public async Task<GdapSettingsViewModel> GetGdapSettings(CancellationToken cancellationToken)
    {
        // Reads a GdapSettingsViewModel, while UpdateGdapSettings sends a GdapSettings, so reading
        // and writing use separate types.
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetFromJsonAsync<GdapSettingsViewModel>("/v1/PortalAdministration/gdap-settings", cancellationToken);
    }

    public async Task<HttpResponseMessage> UpdateGdapSettings(GdapSettings gdapSettings, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PutAsJsonAsync("/v1/PortalAdministration/gdap-settings", gdapSettings, cancellationToken);
    }

    public async Task<SupportWidgetSettingsViewModel> GetSupportWidgetSettings(CancellationToken cancellationToken)
    {
        var response = await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetAsync("/v1/PortalAdministration/support-widget", cancellationToken);

        // A non-success status returns null instead of throwing; the body is parsed only for
        // success.
        if (response.IsSuccessStatusCode)
            return await response.Content.ReadFromJsonAsync<SupportWidgetSettingsViewModel>();

        return null;
    }

    public async Task<SupportWidgetSettingsViewModel> GetSupportWidgetSettingsNoErrorHandling()
    {
        // Same endpoint as GetSupportWidgetSettings, but through the no-error-handling client and
        // GetFromJsonAsync, so a non-success status throws rather than returning null. It also
        // takes no cancellation token.
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedNoErrorHandlingClient").GetFromJsonAsync<SupportWidgetSettingsViewModel>("/v1/PortalAdministration/support-widget");
    }

    public async Task<HttpResponseMessage> UpdateSupportWidgetSettings(SupportWidgetSettingsViewModel supportWidgetSettings, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PutAsJsonAsync("/v1/PortalAdministration/support-widget", supportWidgetSettings, cancellationToken);
    }

    public async Task<PortalDefaultsViewModel> GetPortalDefaultsSettings(CancellationToken cancellationToken)
    {
        var response = await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").GetAsync("/v1/PortalAdministration/portal-defaults", cancellationToken);

        // Same null-on-failure pattern as the support-widget read.
        if (response.IsSuccessStatusCode)
            return await response.Content.ReadFromJsonAsync<PortalDefaultsViewModel>();

        return null;
    }

    public async Task<HttpResponseMessage> UpdatePortalDefaultsSettings(PortalDefaultsViewModel portalDefaultsSettings, CancellationToken cancellationToken)
    {
        return await _clientFactory.CreateClient("CloudCockpitAPIAuthenticatedClient").PutAsJsonAsync("/v1/PortalAdministration/portal-defaults", portalDefaultsSettings, cancellationToken);
    }
}
