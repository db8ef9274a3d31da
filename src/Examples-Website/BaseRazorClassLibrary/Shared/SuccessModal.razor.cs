/*
 * Renders a success popup overlay with a fixed check-mark icon, a Message line and a localized OK
 * button. Visibility is driven entirely by the Show parameter: the overlay always stays in the
 * markup and only gains "d-none" when Show is false. Clicking OK raises OnClosed and changes no
 * state here, so the parent must set Show back to false in that handler for the popup to
 * disappear.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class SuccessModal : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Show false appends "d-none", hiding the backdrop and popup together without removing
            // them from the tree.
            builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show " + (Show ? string.Empty : "d-none"));
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "swal2-popup swal2-modal swal2-icon-success swal2-show d-grid");
            // Static markup for the animated success icon; it never depends on parameters.
            builder.AddMarkupContent(4, "<div class=\"swal2-icon swal2-success swal2-icon-show d-flex\"><div class=\"swal2-success-circular-line-left\" style=\"background-color: rgb(255, 255, 255);\"></div>\n            <span class=\"swal2-success-line-tip\"></span> <span class=\"swal2-success-line-long\"></span>\n            <div class=\"swal2-success-ring\"></div> <div class=\"swal2-success-fix\" style=\"background-color: rgb(255, 255, 255);\"></div>\n            <div class=\"swal2-success-circular-line-right\" style=\"background-color: rgb(255, 255, 255);\"></div></div>\n        ");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "swal2-html-container text-center mt-10");
            builder.AddContent(7, Message);
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n        ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "swal2-actions");
            builder.OpenElement(11, "button");
            // The click only forwards to OnClosed; with no handler bound, the button does nothing
            // visible.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                return OnClosed.InvokeAsync();
            }));
            builder.AddAttribute(13, "type", "button");
            builder.AddAttribute(14, "class", "swal2-confirm btn btn-primary");
            // Button caption comes from the "OkMessage" resource key, so it follows the current UI
            // culture.
            builder.AddContent(15, generalLocalizer["OkMessage"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        [Parameter]
        public string Message { get; set; }
        [Parameter]
        public bool Show { get; set; } = false;
        [Parameter]
        public EventCallback OnClosed { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IStringLocalizer<Resources> generalLocalizer { get; set; }
    }
}
