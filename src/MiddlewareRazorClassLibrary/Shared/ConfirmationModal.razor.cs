/*
 * Renders a confirmation popup only while its visibility flag is true. OpenDialog sets the flag,
 * the No button clears it, and the Yes button clears it and then awaits ConfirmationYesAction. The
 * icon shown depends on IconType, and the message comes from ChildContent. OpenDialog does not
 * call StateHasChanged, so the popup appears when this component next renders.
 */
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Threading.Tasks;

namespace BaseRazorClassLibrary.Shared
{
    public class ConfirmationModal : ComponentBase
    {
        /// <summary>
        /// Starts false, so nothing is rendered until OpenDialog is called.
        /// </summary>
        private bool showConfirmationModal = false;

        [Parameter] public RenderFragment? ChildContent { get; set; }

        [Parameter] public IconType IconType { get; set; }

        [Parameter] public EventCallback ConfirmationYesAction { get; set; }

        [Parameter] public string ConfirmationYesMessage { get; set; } = null!;

        [Parameter] public string ConfirmationNoMessage { get; set; } = null!;

        /// <summary>
        /// Hides the popup before awaiting the action. The re-render Blazor performs for this event
        /// therefore removes the dialog even while the action is still running.
        /// </summary>
        private async Task CloseDialog()
        {
            showConfirmationModal = false;
            await ConfirmationYesAction.InvokeAsync();
        }

        /// <summary>
        /// Public so a parent can call it through a captured component reference. It only sets the
        /// flag.
        /// </summary>
        public void OpenDialog()
        {
            showConfirmationModal = true;
        }

        [Inject] private IStringLocalizer<Resources> localizer { get; set; } = null!;

        /// <summary>
        /// Appended to the popup's class list. The empty default leaves only a trailing space.
        /// </summary>
        [Parameter] public string AdditionalClasses { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (showConfirmationModal)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show");
                builder.AddAttribute(2, "id", "confirmation-dialog");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "swal2-popup " + "swal2-modal" + " swal2-icon-warning " + "swal2-show" + " d-grid " + AdditionalClasses);

                // Warning shows an exclamation mark and Question shows a question mark. Any other
                // IconType renders no icon.
                if (IconType == IconType.Warning)
                {
                    builder.AddMarkupContent(5, "<div class=\"swal2-icon swal2-warning swal2-icon-show d-flex\"><div class=\"swal2-icon-content\">!</div></div>");
                }
                else if (IconType == IconType.Question)
                {
                    builder.AddMarkupContent(6, "<div class=\"swal2-icon swal2-question swal2-icon-show d-flex\"><div class=\"swal2-icon-content\">?</div></div>");
                }

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "swal2-html-container text-center mt-10 d-block");
                builder.AddContent(9, ChildContent);
                builder.CloseElement();
                builder.AddMarkupContent(10, "\n        ");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "swal2-actions");
                builder.OpenElement(13, "button");
                // The No button only hides the popup; ConfirmationYesAction is not invoked.
                builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (Action)(() => showConfirmationModal = false)));
                builder.AddAttribute(15, "type", "button");
                builder.AddAttribute(16, "class", "swal2-cancel btn btn-light d-inline-block");
                builder.AddContent(17, ConfirmationNoMessage);
                builder.CloseElement();
                builder.AddMarkupContent(18, "\n                ");
                builder.OpenElement(19, "button");
                // The Yes button goes through CloseDialog, which both hides the popup and runs the
                // confirmation action.
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseDialog));
                builder.AddAttribute(21, "type", "button");
                builder.AddAttribute(22, "class", "swal2-confirm btn btn-primary d-inline-block");
                builder.AddContent(23, ConfirmationYesMessage);
                builder.CloseElement();
                // Closes the actions row, the popup and the outer container, in that order.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
