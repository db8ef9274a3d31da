/*
 * Mobile language picker. A button shows the current culture's two-letter code, and a dropdown
 * lists each other supported culture by its mapped display name. Choosing one stores its name
 * under the "culture" key in local storage and forces a full reload of the current page. The
 * current culture is read from CultureInfo.CurrentCulture on every render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Globalization;
using BaseRazorClassLibrary.Constants; 

namespace BaseRazorClassLibrary.Shared;

public class MobileCultureSelector : ComponentBase
{
    [Inject] 
    private ILocalStorageService localStorage { get; set; } = default!;
    [Inject] 
    private NavigationManager navigationManager { get; set; } = default!;

    // Instead of creating a property which one could pass in through a parameter, I'm simply taking
    // the current culture that has been set in the UI culture selector component.
    private CultureInfo Culture => CultureInfo.CurrentCulture;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "btn btn-icon btn-active-light-primary w-30px h-30px w-md-40px h-md-40px");
        builder.AddAttribute(2, "data-kt-menu-trigger", "click");
        builder.AddAttribute(3, "data-kt-menu-attach", "parent");
        builder.AddAttribute(4, "data-kt-menu-placement", "bottom-end");
        builder.AddAttribute(5, "data-kt-menu-flip", "bottom");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "menu-item w-30px h-30px w-md-40px h-md-40px");
        builder.OpenElement(8, "a");
        builder.AddAttribute(9, "class", "menu-link p-0 d-flex justify-content-center w-30px h-30px w-md-40px h-md-40px");
        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", "text-gray-400 fs-5");
        // For example, en-US shows "EN"; ToUpper applies the current culture's casing rules.
        builder.AddContent(12, Culture.TwoLetterISOLanguageName.ToUpper());
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(13, "\n\n    ");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "menu-sub menu-sub-down-accordion menu-sub-dropdown px-2 py-4 w-200px");
        builder.AddAttribute(16, "data-kt-menu", "true");
        // The current culture is skipped, so the list has one entry fewer than SupportedCultures
        // whenever the current culture is among them.
        foreach (CultureInfo culture in CultureConstants.SupportedCultures)
        {
            if (!Culture.Name.Equals(culture.Name))
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "menu-item");
                builder.OpenElement(19, "a");
                builder.AddAttribute(20, "class", "menu-link");
                builder.AddAttribute(21, "href", "");
                // The foreach variable is fresh on each iteration, so each handler captures its
                // own culture. Sequence numbers repeat across iterations, so entries are matched
                // by position when the list re-renders.
                builder.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (e) =>
                {
                    await ChangeDefaultCulture(e, culture.Name);
                }));
                builder.AddEventPreventDefaultAttribute(23, "onclick", true);
                builder.OpenElement(24, "span");
                builder.AddAttribute(25, "class", "menu-title");
                // The label is looked up in CultureLanguageMapping by culture name, not taken from
                // the CultureInfo itself.
                builder.AddContent(26, CultureConstants.CultureLanguageMapping[culture.Name]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
    }
    /// <summary>
    /// Rechecks against the current culture, so a click on the active culture writes nothing and
    /// does not reload.
    /// </summary>
    private async Task ChangeDefaultCulture(MouseEventArgs e, string cultureCode)
    {
        if (!CultureInfo.CurrentCulture.Name.Equals(cultureCode))
        {
            await localStorage.SetItemAsync("culture", cultureCode);
            // With forceLoad true, the browser loads the current URL afresh and restarts the app
            // instead of routing within it. The value stored in local storage is what carries over
            // the reload.
            navigationManager.NavigateTo(navigationManager.Uri, true);
        }
    }
}
