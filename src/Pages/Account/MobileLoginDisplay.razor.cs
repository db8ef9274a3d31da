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

		[Parameter]
		public string? AnnounceKitWidgetSlug { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<AuthorizeView>(0);
            __builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => builder =>
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "btn btn-icon btn-active-light-primary w-30px h-30px w-md-40px h-md-40px");
                builder.AddAttribute(4, "data-kt-menu-trigger", "click");
                builder.AddAttribute(5, "data-kt-menu-attach", "parent");
                builder.AddAttribute(6, "data-kt-menu-placement", "bottom-end");
                builder.AddAttribute(7, "data-kt-menu-flip", "bottom");
                builder.AddMarkupContent(8, "<i class=\"ki-duotone ki-user fs-2 fs-md-1\"><span class=\"path1\"></span><span class=\"path2\"></span></i>\n            ");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "menu-sub menu-sub-down-accordion menu-sub-dropdown px-2 py-4 w-175px");
                builder.AddAttribute(11, "data-kt-menu", "true");

                if (!string.IsNullOrEmpty(this.AnnounceKitWidgetSlug))
                {
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "menu-item");
                    builder.OpenElement(14, "div");
                    builder.AddAttribute(15, "class", "announcekit-widget menu-link");
                    builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.OpenAnnounceKitWidget));
                    builder.AddEventPreventDefaultAttribute(17, "onclick", true);
                    builder.AddAttribute(18, "tabindex", "0");
                    builder.AddContent(19, this.localizer["WhatsNew"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "menu-item");
                builder.OpenElement(22, "a");
                builder.AddAttribute(23, "class", "menu-link");
                builder.AddAttribute(24, "href", "");
                builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.BeginSignOut));
                builder.AddEventPreventDefaultAttribute(26, "onclick", true);
                builder.AddContent(27, Resources.SignOut);
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }));
            __builder.CloseComponent();
        }

		private async Task BeginSignOut()
        {
            NavigationManager.NavigateToLogout("authentication/logout");
        }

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
