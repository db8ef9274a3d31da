/*
 * Renders the portal's top navigation header as a hand-built render tree and wires up three
 * browser script modules (announcekit.js, appzi.js, clarity.js) once the user is known.
 * OnInitializedAsync loads the user, role, permissions and context id from the auth state and
 * claims service, then clears isInitializing; until then BuildRenderTree emits nothing. The render
 * tree picks menu entries by role and hides others with the "d-none" class through HideComponent,
 * while IsActive marks the entry matching the current URL. After the first populated render,
 * OnAfterRenderAsync imports the modules, resolves the announcekit slug and passes user and tenant
 * claims to them. Location changes trigger a re-render so the active highlighting follows
 * navigation.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Services;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Globalization;
using System.Security.Claims;

namespace BaseRazorClassLibrary.Shared
{
    public class Header : ComponentBase, IAsyncDisposable
    {
        [Inject]
        NavigationManager navigationManager { get; set; }
        [Inject]
        IPortalAdministrationService portalAdministrationService { get; set; }
        [Inject]
        IConfiguration configuration { get; set; }
        [Inject]
        IClaimsTokenService claimsTokenService { get; set; }
        [Inject]
        IStringLocalizer<Resources> localizer { get; set; }
        [Inject]
        IJSRuntime JS { get; set; }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [CascadingParameter]
        protected PortalBrandingViewModel PortalBranding { get; set; }

        /// <summary>
        /// Responsive trigger value for flyout items: click by default, hover from the lg
        /// breakpoint upward.
        /// </summary>
        private const string HoverTrigger = "{default:'click', lg: 'hover'}";
        /// <summary>
        /// Raw markup passed as the icon for bullet-style submenu links, in place of an IconMarkup
        /// icon.
        /// </summary>
        private const string BulletMarkup = "<span class=\"menu-bullet\"><span class=\"bullet bullet-dot\"></span></span>";

        /// <summary>
        /// Zero-padded form of Version, filled once by GetVersionWithLeadingZeros and sent as a
        /// label to the announcekit module.
        /// </summary>
        private string announcekitVersion;
        private string Version = "4.84.1";
        /// <summary>
        /// Stays true until OnInitializedAsync has loaded role and settings; render and
        /// after-render logic both check it because role is dereferenced without null checks.
        /// </summary>
        bool isInitializing = true;
        private HashSet<string> permissions;
        private ClaimsPrincipal user;
        /// <summary>
        /// Stays empty until OnAfterRenderAsync resolves it; while empty, the "What's new" entry is
        /// not rendered and the widget is not initialised.
        /// </summary>
        string announcekitSlug = string.Empty;
        private string role;
        private string userId;
        private Guid? userContextId;
        private IJSObjectReference announceKitModule;
        private IJSObjectReference appziModule;
        private IJSObjectReference clarityModule;
        /// <summary>
        /// Route prefixes of the Administration dropdown's children, chosen by role in
        /// OnInitializedAsync and checked by IsActive(string[]) to keep that dropdown marked open.
        /// </summary>
        private string[] settings;
        /// <summary>
        /// Set so the widget setup in OnAfterRenderAsync runs only once per component instance.
        /// </summary>
        private bool hasInitializedWidgets;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing is rendered until the user's role is loaded; the render after
            // OnInitializedAsync completes produces the real header.
            if (isInitializing)
            {
                return;
            }

            // Partner users (either of the two named roles) get the Customers link and the full
            // Administration menu; all other roles get the reduced variants.
            bool isPartner = role.Equals(UserRole.CSP.Name) || role.Equals(UserRole.Reseller.Name);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "kt_app_header");
            builder.AddAttribute(2, "class", "app-header");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "app-container container-xxl d-flex align-items-stretch justify-content-between");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "header-logo-container d-flex align-items-center flex-grow-1 flex-lg-grow-0 me-lg-10");
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "class", "header-logo-wrapper");
            builder.AddAttribute(9, "href", "/");
            builder.OpenElement(10, "img");
            builder.AddAttribute(11, "alt", "Logo");
            builder.AddAttribute(12, "src", PortalBranding.CompanyLogoUrl);
            builder.AddAttribute(13, "class", "header-logo");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex align-items-stretch justify-content-between flex-lg-grow-1");
            builder.AddAttribute(16, "id", "kt_app_header_wrapper");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "app-header-menu app-header-mobile-drawer align-items-stretch");
            builder.AddAttribute(19, "data-kt-drawer", "true");
            builder.AddAttribute(20, "data-kt-drawer-name", "app-header-menu");
            builder.AddAttribute(21, "data-kt-drawer-activate", "{default: true, lg: false}");
            builder.AddAttribute(22, "data-kt-drawer-overlay", "true");
            builder.AddAttribute(23, "data-kt-drawer-width", "225px");
            builder.AddAttribute(24, "data-kt-drawer-direction", "start");
            builder.AddAttribute(25, "data-kt-swapper", "true");
            builder.AddAttribute(26, "data-kt-swapper-mode", "{default: 'append', lg: 'prepend'}");
            builder.AddAttribute(27, "data-kt-swapper-parent", "{default: '#kt_app_body', lg: '#kt_app_header_wrapper'}");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "menu menu-rounded menu-column menu-lg-row my-5 my-lg-0 align-items-stretch fw-semibold px-2 px-lg-0");
            builder.AddAttribute(30, "id", "kt_app_header_menu");
            builder.AddAttribute(31, "data-kt-menu", "true");

            // An empty url makes IsActive match only the site root, so Dashboard is highlighted
            // only there and not on every page.
            BuildMenuLink(builder, 32, "menu-item me-lg-2 " + IsActive(string.Empty), "/", "Dashboard");
            // Shown only to the CSP role holding Reseller.View; any other role gets "d-none" from
            // HideComponent. The link is still emitted so sequence numbers stay stable.
            BuildMenuLink(builder, 33, "menu-item me-lg-2 " + IsActive("Resellers") + " " + HideComponent(UserRole.CSP.Name, "Reseller.View"), "/Resellers", "Resellers");
            if (isPartner)
            {
                // Conditional children keep their own fixed sequence numbers (34 here, 37 below)
                // so the diff can match frames whether or not they are present.
                BuildMenuLink(builder, 34, "menu-item me-lg-2 " + IsActive("Customers") + " " + HideComponent("", "Customer.View"), "/Customers", "Customers");
            }
            BuildMenuLink(builder, 35, "menu-item me-lg-2 " + IsActive("Offers"), "/Offers", "Catalogue");

            // The lambda renders inside the dropdown's region, where the helper already uses 0–13,
            // so child sequences start at 20 to avoid collisions.
            BuildDropdownMenu(builder, 36, "menu-item me-lg-2 " + IsActive("Reporting") + " " + HideComponent("", "Reporting.View"), IsActive("Reporting"), "Reporting", items =>
            {
                // IsActive does a prefix match on the base-relative path, so
                // "Reporting?tab=business" matches only that tab while the outer "Reporting"
                // matches every tab.
                BuildMenuLink(items, 20, "menu-item " + IsActive("Reporting?tab=business"), "/Reporting?tab=business", "Business", IconMarkup("graph-up", "span", 6));
                BuildMenuLink(items, 21, "menu-item " + IsActive("Reporting?tab=azureplan"), "/Reporting?tab=azureplan", "azureplan", IconMarkup("cloud"));
                // HideComponentForRole hides this entry only for the Customer role; every other
                // role sees it regardless of permissions.
                BuildMenuLink(items, 22, "menu-item " + IsActive("Reporting?tab=Subscriptions") + " " + HideComponentForRole(UserRole.Customer.Name), "/Reporting?tab=Subscriptions", "Subscriptions", IconMarkup("calendar-2", "span", 5));
                BuildMenuLink(items, 23, "menu-item " + IsActive("Reporting?tab=GeneratedReports") + " " + HideComponentForRole(UserRole.Customer.Name), "/Reporting?tab=GeneratedReports", "GeneratedReports", IconMarkup("document", "span", 2));
            });

            if (role.Equals(UserRole.Customer.Name))
            {
                // Customers see their own company page, built from userContextId loaded in
                // OnInitializedAsync.
                BuildMenuLink(builder, 37, "menu-item me-lg-2 " + IsActive("Customers") + " " + HideComponent("", "Customer.View"), string.Format("/Customers/{0}", userContextId), "Company");
            }

            // The outer item uses IsActive("Administration"), while the toggle gets
            // IsActive(settings), so the dropdown opens when the current page is any of its child
            // routes.
            BuildDropdownMenu(builder, 38, "menu-item me-lg-2 " + IsActive("Administration"), IsActive(settings), "Administration", items =>
            {
                if (isPartner)
                {
                    BuildMenuLink(items, 20, "menu-item " + IsActive("Users") + " " + HideComponent("", "User.View"), "/Users", "Users", IconMarkup("profile-user", "i", 4));
                }

                BuildMenuLink(items, 21, "menu-item " + IsActive("Settings"), "/Settings", "Settings", IconMarkup("setting-4"));

                if (isPartner)
                {
                    BuildMenuLink(items, 22, "menu-item " + IsActive("AuditLogs") + " " + HideComponent("", "AuditLogs.View"), "/AuditLogs", "AuditLogs", IconMarkup("search-list", "i", 3));

                    // Flyout entries open sideways through HoverTrigger and hold bullet links;
                    // their sequences restart at 20 inside the flyout's own region.
                    BuildFlyoutMenu(items, 23, "menu-item menu-lg-down-accordion " + IsActive("RiskCenter") + " " + HideComponent("", "Alerts.View"), IconMarkup("shield", "span", 2), "RiskCenter", subItems =>
                    {
                        // The first argument is the prefix checked by IsActive against the
                        // slash-less relative path; the second is the href written out.
                        BuildSubMenuBulletLink(subItems, 20, "RiskCenter?tab=overview", "RiskCenter?tab=overview", "Overview");
                        BuildSubMenuBulletLink(subItems, 21, "RiskCenter?tab=azure", "/RiskCenter?tab=azure", "Azure");
                        BuildSubMenuBulletLink(subItems, 22, "RiskCenter?tab=pec", "/RiskCenter?tab=pec", "PEC");
                    });

                    BuildMenuLink(items, 24, "menu-item " + IsActive("Connectors") + " " + HideComponent("", "Connectors.View"), "/Connectors", "Connectors", IconMarkup("fasten", "span", 2));

                    BuildFlyoutMenu(items, 25, "menu-item menu-lg-down-accordion " + IsActive("Catalogue") + " " + HideComponent(UserRole.CSP.Name, "Provider.View"), IconMarkup("shop", "i", 5), "Catalogue", subItems =>
                    {
                        BuildSubMenuBulletLink(subItems, 20, "Catalogue?tab=Providers", "Catalogue?tab=Providers", "Providers");
                        BuildSubMenuBulletLink(subItems, 21, "Catalogue?tab=MicrosoftMarketplace", "/Catalogue?tab=MicrosoftMarketplace", "MicrosoftMarketplace");
                    });

                    BuildFlyoutMenu(items, 26, "menu-item menu-lg-down-accordion " + IsActive("UploadPriceList") + " " + HideComponent("", "Offer.Manage"), IconMarkup("file-up", "i", 2), "PriceListUpload", subItems =>
                    {
                        BuildSubMenuBulletLink(subItems, 20, "UploadPriceList/LicenseLegacy", "/UploadPriceList/LicenseLegacy", "LegacyLicense");
                    });

                    BuildMenuLink(items, 27, "menu-item " + IsActive("Invoices") + " " + HideComponent("", "Invoice.View"), "/Invoices", "Invoices", IconMarkup("credit-cart", "i", 2));
                }
                else
                {
                    // Non-partners get a single RiskCenter link straight to the overview tab
                    // instead of the flyout, gated by Subscription.View.
                    BuildMenuLink(items, 28, "menu-item " + IsActive("RiskCenter") + " " + HideComponent("", "Subscription.View"), "/RiskCenter?tab=overview", "RiskCenter", IconMarkup("shield", "span", 2));
                }
            });

            // Closes the menu container and the drawer div opened for the navigation menu.
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "d-none align-items-stretch flex-shrink-0 d-lg-flex");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "app-header-menu app-header-mobile-drawer align-items-stretch");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "menu menu-rounded menu-column menu-lg-row my-5 my-lg-0 align-items-stretch fw-semibold px-2 px-lg-0");
            // The "What's new" element carries the announcekit-widget class that InitAnnounceKit
            // targets, so it exists only once a slug is known.
            if (!string.IsNullOrEmpty(announcekitSlug))
            {
                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "menu-item me-lg-1 d-flex align-items-center");
                builder.OpenElement(47, "div");
                builder.AddAttribute(48, "class", "announcekit-widget menu-link");
                builder.OpenElement(49, "span");
                builder.AddAttribute(50, "class", "menu-title");
                builder.AddContent(51, localizer["WhatsNew"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // Desktop-only area (d-none, shown as flex from lg) with culture selector and login
            // display.
            builder.OpenComponent<CultureSelector>(52);
            builder.CloseComponent();
            builder.OpenComponent<LoginDisplay>(53);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Mobile-only area (hidden from lg) that gets the same slug so it can show its own
            // widget entry.
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "d-flex align-items-stretch flex-shrink-0 d-lg-none");
            builder.OpenComponent<HeaderMobile>(56);
            builder.AddComponentParameter(57, "AnnounceKitWidgetSlug", announcekitSlug);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the link in its own region so callers pass one sequence number and the fixed 0–8
        /// sequences inside never clash with the caller's numbering. A null iconMarkup emits no
        /// icon; localizer[titleKey] supplies the visible text.
        /// </summary>
        private void BuildMenuLink(RenderTreeBuilder builder, int sequence, string itemClass, string href, string titleKey, string iconMarkup = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "menu-link");
            builder.AddAttribute(4, "href", href);
            if (iconMarkup != null)
            {
                builder.AddMarkupContent(5, iconMarkup);
            }
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "menu-title");
            builder.AddContent(8, localizer[titleKey].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a click-triggered dropdown: the title span, a mobile-only arrow, then a sub-menu
        /// div that the items fragment fills using the same builder, inside this region.
        /// </summary>
        private void BuildDropdownMenu(RenderTreeBuilder builder, int sequence, string itemClass, string activeClass, string titleKey, RenderFragment items)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "data-kt-menu-trigger", "click");
            builder.AddAttribute(4, "data-kt-menu-placement", "bottom-start");
            builder.AddAttribute(5, "class", "menu-item menu-lg-down-accordion menu-sub-lg-down-indention " + activeClass);
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "menu-link");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "menu-title");
            builder.AddContent(10, localizer[titleKey].Value);
            builder.CloseElement();
            builder.AddMarkupContent(11, "<span class=\"menu-arrow d-lg-none\"></span>");
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "menu-sub menu-sub-lg-down-accordion menu-sub-lg-dropdown px-lg-2 py-lg-4 w-lg-200px");
            items(builder);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Like BuildDropdownMenu but opens to the right using HoverTrigger, shows an icon before
        /// the title and has no extra wrapper div around the trigger element.
        /// </summary>
        private void BuildFlyoutMenu(RenderTreeBuilder builder, int sequence, string itemClass, string iconMarkup, string titleKey, RenderFragment items)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "data-kt-menu-trigger", HoverTrigger);
            builder.AddAttribute(2, "data-kt-menu-placement", "right-start");
            builder.AddAttribute(3, "class", itemClass);
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "menu-link");
            builder.AddMarkupContent(6, iconMarkup);
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "menu-title");
            builder.AddContent(9, localizer[titleKey].Value);
            builder.CloseElement();
            builder.AddMarkupContent(10, "<i class=\"menu-arrow\"></i>");
            builder.CloseElement();
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "menu-sub menu-sub-lg-down-accordion menu-sub-lg-dropdown menu-active-bg px-lg-2 py-lg-4 w-lg-225px");
            items(builder);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Nests a menu link at sequence 4 inside a hover-triggered wrapper; activeUrl drives
        /// highlighting separately from href because IsActive compares against a path without a
        /// leading slash.
        /// </summary>
        private void BuildSubMenuBulletLink(RenderTreeBuilder builder, int sequence, string activeUrl, string href, string titleKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "data-kt-menu-trigger", HoverTrigger);
            builder.AddAttribute(2, "data-kt-menu-placement", "right-start");
            builder.AddAttribute(3, "class", "menu-item menu-lg-down-accordion");
            BuildMenuLink(builder, 4, "menu-item " + IsActive(activeUrl), href, titleKey, BulletMarkup);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a duotone icon span with pathCount inner elements named path1..pathN.
        /// </summary>
        private static string IconMarkup(string icon, string pathElement = "span", int pathCount = 0)
        {
            // For IconMarkup("graph-up", "span", 6) this yields six spans path1..path6 inside the
            // i element; with the default pathCount 0, Enumerable.Range yields nothing and the i
            // is empty.
            var paths = string.Concat(Enumerable.Range(1, pathCount).Select(i => $"<{pathElement} class=\"path{i}\"></{pathElement}>"));
            return $"<span class=\"menu-icon\"><i class=\"ki-duotone ki-{icon} fs-2\">{paths}</i></span>";
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Skips renders made before initialisation finished, and every run after the first one
            // that did the setup.
            if (!isInitializing && !hasInitializedWidgets)
            {
                // Set before the first await so renders triggered during the awaits below (for
                // example by RefreshState) do not start a second setup.
                hasInitializedWidgets = true;

                if (announceKitModule is null)
                {
                    announceKitModule = await JS.InvokeAsync<IJSObjectReference>("import", "./js/announcekit.js");
                    // Invoked on the freshly imported module before any slug lookup or widget
                    // initialisation.
                    await announceKitModule.InvokeVoidAsync("removeAnnounceKit");
                    // Slug is resolved in order: field, then browser sessionStorage, then the
                    // administration service; a service result is cached in sessionStorage so
                    // later loads in the same tab skip the call.
                    if (string.IsNullOrEmpty(announcekitSlug))
                    {
                        announcekitSlug = await JS.InvokeAsync<string>("sessionStorage.getItem", "announcekitSlug");
                        if (string.IsNullOrEmpty(announcekitSlug))
                        {
                            announcekitSlug = await portalAdministrationService.GetAnnouncekitWidgetSlug();
                            if (!string.IsNullOrEmpty(announcekitSlug))
                            {
                                await JS.InvokeVoidAsync("sessionStorage.setItem", "announcekitSlug", announcekitSlug!);
                            }
                        }
                        // Re-renders so the desktop "What's new" entry and the mobile header's
                        // slug parameter reflect the resolved slug.
                        RefreshState();
                    }
                    if (string.IsNullOrEmpty(announcekitVersion))
                    {
                        // Computed once; for Version "4.84.1" this gives "004.084.001".
                        announcekitVersion = GetVersionWithLeadingZeros();
                    }
                }
                if (appziModule is null)
                {
                    appziModule = await JS.InvokeAsync<IJSObjectReference>("import", "./js/appzi.js");
                }

                // The same three claim values from the authenticated principal are passed,
                // together with the role, to both the appzi and clarity modules.
                string userEmail = user.Claims.Where(x => x.Type.Equals("preferred_username")).FirstOrDefault().Value;
                string tenantName = user.Claims.Where(x => x.Type.Equals("TenantName")).FirstOrDefault().Value;
                string tenantId = user.Claims.Where(x => x.Type.Equals("TenantId")).FirstOrDefault().Value;
                await appziModule.InvokeVoidAsync("initAppzi", userEmail, role, tenantName, tenantId);

                if (clarityModule is null)
                {
                    clarityModule = await JS.InvokeAsync<IJSObjectReference>("import", "./js/clarity.js");
                }
                // Each module is imported only if not already held, so DisposeAsync has exactly
                // one reference per module to release.
                await clarityModule.InvokeVoidAsync("setClarityUser", userEmail, role, tenantName, tenantId);
               
                if (!string.IsNullOrEmpty(announcekitSlug))
                {
                    // Runs only when a slug was found from any source; otherwise the widget is
                    // never set up.
                    await InitAnnounceKit(userEmail,tenantName,tenantId);
                }
            }
        }

        /// <summary>
        /// Loads everything BuildRenderTree needs before clearing isInitializing, so the first
        /// populated render has role, permissions and settings.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Subscribed here and removed in DisposeAsync; the handler keeps active-link classes
            // in step with navigation.
            navigationManager.LocationChanged += OnLocationChanged;
            user = (await authenticationStateTask).User;
            permissions = await claimsTokenService.GetPermissions();
            role = await claimsTokenService.GetUserRole();
            userId = await claimsTokenService.GetUserId();
            userContextId = await claimsTokenService.GetUserContextId();
            
            // These lists mirror the Administration children each role is given in
            // BuildRenderTree, so IsActive(settings) opens that dropdown on any of its child
            // pages.
            if (role.Equals(UserRole.CSP.Name) || role.Equals(UserRole.Reseller.Name) )
            {
                settings = new string[] { "Users", "Catalogue", "Connectors", "UploadPriceList", "Settings", "AuditLogs", "Invoices", "RiskCenter" };
            }
            else
            {
                settings = new string[] { "Settings", "RiskCenter" };
            }

            // Cleared last; this is the flag both rendering and OnAfterRenderAsync wait on.
            isInitializing = false;
        }

        /// <summary>
        /// Unsubscribes from navigation and releases whichever JS modules were imported; modules
        /// never imported are skipped.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            navigationManager.LocationChanged -= OnLocationChanged;
            if (announceKitModule is not null) await announceKitModule.DisposeAsync();
            if (appziModule is not null) await appziModule.DisposeAsync();
            if (clarityModule is not null) await clarityModule.DisposeAsync();
        }

        /// <summary>
        /// Requires announceKitModule to be imported and announcekitSlug non-empty, which
        /// OnAfterRenderAsync ensures before calling. The anonymous object is serialised to JSON
        /// for the script: the widget source URL is built from the slug, and the user object and
        /// labels carry role, padded version and tenant claims.
        /// </summary>
        async Task InitAnnounceKit(string userEmail, string tenantName, string tenantId)
        {
            // Two-letter language of the current culture, e.g. "en" for en-US, used as the widget
            // language.
            string culture = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            await announceKitModule.InvokeVoidAsync("initAnnounceKit", new
            {
                widgetSource = "https://announcekit.co/widgets/v2/" + announcekitSlug,
                targetElement = ".announcekit-widget",
                lang = culture,
                user = new
                {
                    id = userId,
                    name = user.Identity!.Name,
                    email = userEmail
                },
                labels = new
                {
                    userType = role,
                    plugin = announcekitVersion,
                    tenantName,
                    tenantId
                }
            });
        }

        private void RefreshState()
        {
            StateHasChanged();
        }

        /// <summary>
        /// The event may be raised outside the renderer's context, so InvokeAsync moves the work
        /// onto it; after a one-millisecond delay the header re-renders and IsActive reads the new
        /// Uri.
        /// </summary>
        void OnLocationChanged(object? sender, LocationChangedEventArgs args)
        {
            InvokeAsync(async () =>
            {
                await Task.Delay(1);
                RefreshState();
            });
        }

        /// <summary>
        /// Returns "" (visible) when both arguments are blank, or when the role argument is blank
        /// or equals the current user's role and the permission is blank or granted; otherwise
        /// "d-none". The parameter shadows the field, so this.role is the user's role. Example:
        /// ("CSP" role name, "Reseller.View") for a Reseller user fails the role check and returns
        /// "d-none".
        /// </summary>
        string HideComponent(string role = "", string permission = "")
        {
            if (string.IsNullOrWhiteSpace(permission) && string.IsNullOrWhiteSpace(role))
            {
                return string.Empty;
            }

            if (string.IsNullOrWhiteSpace(role) || role.Equals(this.role))
            {
                if (string.IsNullOrWhiteSpace(permission) || claimsTokenService.IsAuthorized(permissions, new string[] { permission }))
                {
                    return string.Empty;
                }
            }

            return "d-none";
        }

        /// <summary>
        /// The reverse of HideComponent's role check: hides only when the given role equals the
        /// user's role, and a blank role hides nothing.
        /// </summary>
        string HideComponentForRole(string role = "")
        {
            if (string.IsNullOrWhiteSpace(role))
            {
                return string.Empty;
            }

            if (this.role == role)
            {
                return "d-none";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the "here show" classes when the current base-relative path starts with url,
        /// e.g. "Reporting?tab=azureplan" for url "Reporting". A blank url matches only when the
        /// current path is also blank, which is the site root.
        /// </summary>
        string IsActive(string url)
        {
            var currentUrl = navigationManager.ToBaseRelativePath(navigationManager.Uri);

            if ((string.IsNullOrWhiteSpace(currentUrl) && string.IsNullOrWhiteSpace(url)) || (!string.IsNullOrWhiteSpace(url) && currentUrl.StartsWith(url)))
            {
                return "here show";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first non-empty result among the urls, or "" if none match or the array is
        /// empty.
        /// </summary>
        string IsActive(string[] urls)
        {
            foreach (var url in urls)
            {
                var isActive = IsActive(url);

                if (!string.IsNullOrWhiteSpace(isActive))
                {
                    return isActive;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Pads each dotted part to three digits with the "000" format; Version must have at least
        /// three integer parts or parsing fails.
        /// </summary>
        private string GetVersionWithLeadingZeros()
        {
            var format = "000";
            var fixedVersion = Version.Split('.');
            var major = int.Parse(fixedVersion[0]);
            var minor = int.Parse(fixedVersion[1]);
            var build = int.Parse(fixedVersion[2]);

            return $"{major.ToString(format)}.{minor.ToString(format)}.{build.ToString(format)}";

        }
    }
}
