/*
 * Renders a user-icon button, shown only to signed-in users, whose dropdown menu holds an optional
 * "What's new" entry and a sign-out link. The markup sits inside the Authorized fragment of an
 * AuthorizeView, and no other fragment is set, so unauthenticated users see nothing. One click
 * handler asks JavaScript to open the announcement widget. The other starts the logout flow
 * through NavigationManager.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Shared
{
    public partial class MobileLoginDisplay : ComponentBase
    {
        [Inject]
        private IJSRuntime JS { get; set; } = null!;

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

		/// <summary>
		/// Only emptiness is checked here: a null or empty value hides the "What's new" menu item.
		/// </summary>
		[Parameter]
		public string? AnnounceKitWidgetSlug { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AuthorizeView>(0);
            // The authentication state passed to the fragment is not read; the fragment serves
            // only as the signed-in branch.
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => childBuilder =>
            {
                // The data-kt-menu-* attributes make this div the click trigger for the nested
                // dropdown, placed below it and aligned to the end.
                childBuilder.OpenElement(2, "div");
                childBuilder.AddAttribute(3, "class", "btn btn-icon btn-active-light-primary w-30px h-30px w-md-40px h-md-40px");
                childBuilder.AddAttribute(4, "data-kt-menu-trigger", "click");
                childBuilder.AddAttribute(5, "data-kt-menu-attach", "parent");
                childBuilder.AddAttribute(6, "data-kt-menu-placement", "bottom-end");
                childBuilder.AddAttribute(7, "data-kt-menu-flip", "bottom");
                childBuilder.AddMarkupContent(8, "<i class=\"ki-duotone ki-user fs-2 fs-md-1\"><span class=\"path1\"></span><span class=\"path2\"></span></i>\n            ");

                childBuilder.OpenElement(9, "div");
                childBuilder.AddAttribute(10, "class", "menu-sub menu-sub-down-accordion menu-sub-dropdown px-2 py-4 w-175px");
                childBuilder.AddAttribute(11, "data-kt-menu", "true");

                // Sequence numbers 12 to 19 are used only inside this branch, so the renderer can
                // diff the menu the same way whether or not the item is present.
                if (!string.IsNullOrEmpty(this.AnnounceKitWidgetSlug))
                {
                    childBuilder.OpenElement(12, "div");
                    childBuilder.AddAttribute(13, "class", "menu-item");
                    childBuilder.OpenElement(14, "div");
                    childBuilder.AddAttribute(15, "class", "announcekit-widget menu-link");
                    childBuilder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.OpenAnnounceKitWidget));
                    childBuilder.AddEventPreventDefaultAttribute(17, "onclick", true);
                    childBuilder.AddAttribute(18, "tabindex", "0");
                    childBuilder.AddContent(19, this.localizer["WhatsNew"].Value);
                    childBuilder.CloseElement();
                    childBuilder.CloseElement();
                }

                childBuilder.OpenElement(20, "div");
                childBuilder.AddAttribute(21, "class", "menu-item");
                childBuilder.OpenElement(22, "a");
                childBuilder.AddAttribute(23, "class", "menu-link");
                // The empty href keeps the anchor styled as a link, and the prevented default
                // below stops the browser from following it.
                childBuilder.AddAttribute(24, "href", "");
                childBuilder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.BeginSignOut));
                childBuilder.AddEventPreventDefaultAttribute(26, "onclick", true);
                childBuilder.AddContent(27, Resources.SignOut);
                childBuilder.CloseElement();
                childBuilder.CloseElement();

                childBuilder.CloseElement();
                childBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

		/// <summary>
		/// Passes control to the WebAssembly authentication logout route, which carries out the
		/// sign-out; nothing is awaited here.
		/// </summary>
		private async Task BeginSignOut()
        {
            NavigationManager.NavigateToLogout("authentication/logout");
        }

		/// <summary>
		/// Calls a global JavaScript function by name; any exception, such as the function not
		/// existing, is caught and discarded, so the click then has no visible effect.
		/// </summary>
		private async Task OpenAnnounceKitWidget()
		{
			try
			{
				await JS.InvokeVoidAsync("openAnnouncekitWidget");
			}
			catch (Exception)
			{
			}
		}
	}
}
