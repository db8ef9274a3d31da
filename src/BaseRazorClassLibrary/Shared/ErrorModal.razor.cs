/*
 * Renders an error popup with an icon, a message, an optional list of errors, an optional
 * correlation id and an OK button. Only the Show parameter controls visibility: when it is false,
 * the whole overlay is still rendered but gets the d-none class. Clicking OK invokes OnClosed and
 * changes nothing else, so the parent must set Show to false itself to hide the popup.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class ErrorModal : ComponentBase
    {
        [Parameter]
        public string Message { get; set; } = null!;

        [Parameter]
        public List<string> Errors { get; set; } = null!;
        [Parameter]
        public bool Show { get; set; } = false;
        [Parameter]
        public EventCallback OnClosed { get; set; }
        [Parameter]
        public string CorrelationId { get; set; } = null!;
        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;
        [Inject]
        private IStringLocalizer<Resources> generalLocalizer { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // When Show is true, an empty string is appended and the class ends with a trailing
            // space. When it is false, d-none is appended, which hides the backdrop and the popup
            // together.
            builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show " + (Show ? string.Empty : "d-none"));

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "swal2-popup swal2-modal swal2-icon-error swal2-show d-grid");
            builder.AddMarkupContent(4, "<div class=\"swal2-icon swal2-error swal2-icon-show d-flex\"><span class=\"swal2-x-mark\"><span class=\"swal2-x-mark-line-left\"></span>\n                <span class=\"swal2-x-mark-line-right\"></span></span></div>\n        ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "swal2-html-container text-center mt-10");
            builder.AddContent(7, Message);
            // The list is rendered only when Errors holds at least one entry; a null or empty list
            // skips the ul element.
            if (Errors != null && Errors.Count > 0)
            {
                builder.OpenElement(8, "ul");
                builder.AddAttribute(9, "class", "mt-6 text-start");
                foreach (var error in Errors)
                {
                    builder.OpenElement(10, "li");
                    builder.AddAttribute(11, "class", "mb-2");
                    builder.AddContent(12, error);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            // Null, empty or whitespace-only ids are left out, so the label line appears only when
            // a real id is passed.
            if (!string.IsNullOrWhiteSpace(CorrelationId))
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "mt-6 fs-7");
                builder.AddMarkupContent(15, "<span>CorrelationId:</span>\n                    ");
                builder.OpenElement(16, "span");
                builder.AddContent(17, CorrelationId);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n        ");

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "swal2-actions");
            builder.OpenElement(21, "button");
            // The lambda wraps OnClosed so the click is dispatched with this component as
            // receiver. If the parent bound no delegate, InvokeAsync completes without doing
            // anything.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClosed.InvokeAsync()));
            builder.AddAttribute(23, "type", "button");
            builder.AddAttribute(24, "class", "swal2-confirm btn btn-primary");
            builder.AddContent(25, generalLocalizer["OkMessage"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
