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

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "btn btn-icon btn-active-light-primary w-30px h-30px w-md-40px h-md-40px");
        __builder.AddAttribute(2, "data-kt-menu-trigger", "click");
        __builder.AddAttribute(3, "data-kt-menu-attach", "parent");
        __builder.AddAttribute(4, "data-kt-menu-placement", "bottom-end");
        __builder.AddAttribute(5, "data-kt-menu-flip", "bottom");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "menu-item w-30px h-30px w-md-40px h-md-40px");
        __builder.OpenElement(8, "a");
        __builder.AddAttribute(9, "class", "menu-link p-0 d-flex justify-content-center w-30px h-30px w-md-40px h-md-40px");
        __builder.OpenElement(10, "span");
        __builder.AddAttribute(11, "class", "text-gray-400 fs-5");
        __builder.AddContent(12, Culture.TwoLetterISOLanguageName.ToUpper());
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(13, "\n\n    ");
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "menu-sub menu-sub-down-accordion menu-sub-dropdown px-2 py-4 w-200px");
        __builder.AddAttribute(16, "data-kt-menu", "true");
        foreach (CultureInfo culture in CultureConstants.SupportedCultures)
        {
            if (!Culture.Name.Equals(culture.Name))
            {
                __builder.OpenElement(17, "div");
                __builder.AddAttribute(18, "class", "menu-item");
                __builder.OpenElement(19, "a");
                __builder.AddAttribute(20, "class", "menu-link");
                __builder.AddAttribute(21, "href", "");
                __builder.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (e) =>
                {
                    await ChangeDefaultCulture(e, culture.Name);
                }));
                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder, 23, "onclick", true);
                __builder.OpenElement(24, "span");
                __builder.AddAttribute(25, "class", "menu-title");
                __builder.AddContent(26, CultureConstants.CultureLanguageMapping[culture.Name]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
    private async Task ChangeDefaultCulture(MouseEventArgs e, string cultureCode)
    {
        if (!CultureInfo.CurrentCulture.Name.Equals(cultureCode))
        {
            await localStorage.SetItemAsync("culture", cultureCode);
            navigationManager.NavigateTo(navigationManager.Uri, true);
        }
    }
}
