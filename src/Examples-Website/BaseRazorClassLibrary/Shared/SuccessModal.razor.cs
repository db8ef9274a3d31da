using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class SuccessModal : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show " + (Show ? string.Empty : "d-none"));
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "swal2-popup swal2-modal swal2-icon-success swal2-show d-grid");
            __builder.AddMarkupContent(4, "<div class=\"swal2-icon swal2-success swal2-icon-show d-flex\"><div class=\"swal2-success-circular-line-left\" style=\"background-color: rgb(255, 255, 255);\"></div>\n            <span class=\"swal2-success-line-tip\"></span> <span class=\"swal2-success-line-long\"></span>\n            <div class=\"swal2-success-ring\"></div> <div class=\"swal2-success-fix\" style=\"background-color: rgb(255, 255, 255);\"></div>\n            <div class=\"swal2-success-circular-line-right\" style=\"background-color: rgb(255, 255, 255);\"></div></div>\n        ");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "swal2-html-container text-center mt-10");
            __builder.AddContent(7, Message);
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\n        ");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "swal2-actions");
            __builder.OpenElement(11, "button");
            __builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                return OnClosed.InvokeAsync();
            }));
            __builder.AddAttribute(13, "type", "button");
            __builder.AddAttribute(14, "class", "swal2-confirm btn btn-primary");
            __builder.AddContent(15, generalLocalizer["OkMessage"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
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
