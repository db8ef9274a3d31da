/*
 * Renders a dropdown that shows the current culture's label and offers a link for every other
 * supported culture. Choosing one stores its code in browser local storage under "culture" and
 * forces a full page reload, so the whole app restarts rather than just re-rendering. The
 * data-kt-menu attributes on the trigger and the list control how the dropdown opens and where it
 * is placed.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using BaseRazorClassLibrary.Constants;
using Blazored.LocalStorage;

namespace BaseRazorClassLibrary.Shared
{
    public class CultureSelector : ComponentBase
    {
        [Inject] private ILocalStorageService localStorage { get; set; } = null!;

        [Inject] private NavigationManager navigationManager { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-stretch ms-1");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex align-items-center");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "cursor-pointer btn btn-color-gray-700 btn-active-light btn-active-color-primary px-3 fs-7");
            builder.AddAttribute(6, "data-kt-menu-trigger", "click");
            builder.AddAttribute(7, "data-kt-menu-attach", "parent");
            builder.AddAttribute(8, "data-kt-menu-placement", "bottom-end");
            builder.AddAttribute(9, "data-kt-menu-flip", "bottom");
            builder.AddMarkupContent(10, "<i class=\"ki-duotone ki-down fs-2 px-0\"></i>\n            ");
            // Assumes the current culture's name has an entry in CultureLanguageMapping.
            builder.AddContent(11, CultureConstants.CultureLanguageMapping[Culture.Name]);
            builder.CloseElement();
            builder.AddMarkupContent(12, "\n\n        ");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "menu-sub menu-sub-lg-down-accordion menu-sub-lg-dropdown px-lg-2 py-lg-4 w-200px");
            builder.AddAttribute(15, "data-kt-menu", "true");

            foreach (var culture in CultureConstants.SupportedCultures)
            {
                // The active culture is skipped, so the list only offers alternatives.
                if (Culture.Name.Equals(culture.Name))
                    continue;

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "menu-item");
                builder.OpenElement(18, "a");
                builder.AddAttribute(19, "class", "menu-link");
                builder.AddAttribute(20, "href", "");
                // Each foreach iteration has its own culture variable, so every link's handler
                // passes its own culture code.
                builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => ChangeDefaultCulture(e, culture.Name)));
                // Prevents the default action so the empty href does not trigger navigation before
                // the handler runs.
                builder.AddEventPreventDefaultAttribute(22, "onclick", true);
                builder.OpenElement(23, "span");
                builder.AddAttribute(24, "class", "menu-title");
                builder.AddContent(25, CultureConstants.CultureLanguageMapping[culture.Name]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task ChangeDefaultCulture(MouseEventArgs e, string cultureCode)
        {
            // Choosing the culture that is already current does nothing: no storage write and no
            // reload.
            if (!System.Globalization.CultureInfo.CurrentCulture.Name.Equals(cultureCode))
            {
                await localStorage.SetItemAsync<string>("culture", cultureCode);
                // Passing true for forceLoad reloads the current page from the server instead of
                // navigating within the app.
                navigationManager.NavigateTo(navigationManager.Uri, true);
            }
        }

        /// <summary>
        /// Read on every access, so it reflects the culture current at that moment.
        /// </summary>
        private System.Globalization.CultureInfo Culture => System.Globalization.CultureInfo.CurrentCulture;
    }
}
