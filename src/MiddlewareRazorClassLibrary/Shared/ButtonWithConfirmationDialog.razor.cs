/*
 * Renders a button that opens a ConfirmationModal instead of acting directly. The parent's
 * ConfirmationYesAction runs only when the user confirms in the modal. The modal instance is
 * captured into a field during rendering, and the button's click handler later calls OpenDialog on
 * that captured reference. The Yes and No labels are localized on every render.
 */
using System;
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Shared
{
    public class ButtonWithConfirmationDialog : ComponentBase
    {
        /// <summary>
        /// Assigned by the reference capture while the component renders. A click can only happen
        /// after that render, so the field is set by then.
        /// </summary>
        private ConfirmationModal confirmationModalComponent = null!;

        [Inject] private IStringLocalizer<Resources> localizer { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "disabled", ButtonDisabled);
            builder.AddAttribute(3, "class", ButtonCss);
            // The lambda reads the field when the click happens, not when the tree is built, so it
            // sees the captured modal.
            builder.AddAttribute(4, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => confirmationModalComponent.OpenDialog()));
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
            builder.AddMarkupContent(6, "\n\n");
            builder.OpenComponent<ConfirmationModal>(7);
            builder.AddComponentParameter(8, "IconType", IconType);
            // The localizer lookups run on each render, so the labels follow the current culture.
            builder.AddComponentParameter(9, "ConfirmationYesMessage", localizer["Yes"].Value);
            builder.AddComponentParameter(10, "ConfirmationNoMessage", localizer["No"].Value);
            // Forwards the parent's callback to the modal, which invokes it only after the user
            // presses Yes.
            builder.AddComponentParameter(11, "ConfirmationYesAction", EventCallback.Factory.Create(this, ConfirmationYesAction));
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // The message is cast to MarkupString, so any HTML it contains is rendered as
                // markup rather than as escaped text.
                childBuilder.AddContent(13, (MarkupString)ConfirmationMessage);
            }
            ));
            // Stores the modal instance so the button's click handler can open it.
            builder.AddComponentReferenceCapture(14, componentReference =>
            {
                confirmationModalComponent = (ConfirmationModal)componentReference;
            }
            );
            builder.CloseComponent();
        }
        [Parameter] public RenderFragment? ChildContent { get; set; }

        [Parameter] public string ButtonCss { get; set; } = null!;

        [Parameter] public bool ButtonDisabled { get; set; }

        [Parameter] public IconType IconType { get; set; }

        [Parameter] public string ConfirmationMessage { get; set; } = null!;

        [Parameter] public EventCallback ConfirmationYesAction { get; set; }
    }
}
