/*
 * Declares the contract for reading and writing portal-wide settings: logos and branding, invoice,
 * GDAP, support widget and portal defaults. Reads return view models or strings. Writes hand back
 * the raw HttpResponseMessage, so the caller decides what to do with a failed status.
 */
using BaseRazorClassLibrary.Models;
using System.Net.Http;

namespace BaseRazorClassLibrary.Services;

public interface IPortalAdministrationService
{
    Task<string> GetLogoUrl();
    Task<string> GetBrandingLogoUrl();
    Task<PortalBrandingViewModel> GetPortalBranding();
    /// <summary>
    /// Removing the footer image is requested through its own flag, separate from the footer image
    /// argument.
    /// </summary>
    Task<HttpResponseMessage> UpdatePortalBranding(ImageFile companyLogo, ImageFile favicon, ImageFile loginPageFooterImage, bool removeLoginPageFooterImage, string pageTitle, string themePrimaryColor, CancellationToken cancellationToken);
    Task<string> GetAnnouncekitWidgetSlug();
    Task<InvoiceSettings> GetInvoiceSettings(CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateInvoiceSettings(InvoiceSettings invoiceSettings, CancellationToken cancellationToken);
    /// <summary>
    /// Reads and writes use different types here: GdapSettingsViewModel comes back, but
    /// GdapSettings goes in.
    /// </summary>
    Task<GdapSettingsViewModel> GetGdapSettings(CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateGdapSettings(GdapSettings gdapSettings, CancellationToken cancellationToken);
    Task<SupportWidgetSettingsViewModel> GetSupportWidgetSettings(CancellationToken cancellationToken);
    /// <summary>
    /// Unlike the overload above it, this takes no CancellationToken, so a caller cannot abort it.
    /// </summary>
    Task<SupportWidgetSettingsViewModel> GetSupportWidgetSettingsNoErrorHandling();
    Task<HttpResponseMessage> UpdateSupportWidgetSettings(SupportWidgetSettingsViewModel supportWidgetSettings, CancellationToken cancellationToken);
    Task<PortalDefaultsViewModel> GetPortalDefaultsSettings(CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdatePortalDefaultsSettings(PortalDefaultsViewModel portalDefaultsSettings, CancellationToken cancellationToken);
}
