/*
 * Hand-built Blazor modal. While showModal is false, BuildRenderTree draws nothing. Once OpenModal
 * sets the flag, it draws a backdrop and a centered dialog with title, body and footer slots plus
 * a close button. The close button only raises OnClosed and leaves the dialog open, so the parent
 * must call CloseModal to hide it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BaseRazorClassLibrary.Shared
{
    public class Modal : ComponentBase
    {
        /// <summary>
        /// Only OpenModal and CloseModal change this flag. Setting parameters never does, so a
        /// parent re-render leaves the dialog open or closed as it was.
        /// </summary>
        private bool showModal = false;

        [Parameter] public EventCallback OnClosed { get; set; }

        [Parameter] public RenderFragment? TitleTemplate { get; set; }

        [Parameter] public RenderFragment? BodyTemplate { get; set; }

        [Parameter] public RenderFragment? FooterTemplate { get; set; }

        /// <summary>
        /// Calls StateHasChanged directly, so it must run on the renderer's dispatcher, for example
        /// from an event handler.
        /// </summary>
        public void OpenModal()
        {
            showModal = true;
            StateHasChanged();
        }

        public Task CloseModal()
        {
            showModal = false;
            // InvokeAsync moves the re-render onto the dispatcher, so CloseModal may be awaited
            // from any thread.
            return InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Sequence numbers are fixed constants so render diffs can match frames between renders.
        /// Every OpenElement is paired with a CloseElement in nesting order: five nested divs, with
        /// the header holding the h3 and the button.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (showModal)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "modal d-block");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "modal-dialog modal-dialog-centered grid-center w-650px");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "modal-content");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "modal-header");
                builder.OpenElement(10, "h3");
                builder.AddAttribute(11, "class", "modal-title");
                // A null template adds nothing, leaving that section empty.
                builder.AddContent(12, TitleTemplate);
                builder.CloseElement();
                builder.OpenElement(13, "button");
                builder.AddAttribute(14, "type", "button");
                builder.AddAttribute(15, "class", "btn btn-icon btn-sm btn-active-light-primary ms-2");
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClosed.InvokeAsync()));
                builder.OpenComponent<CloseButton>(17);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "modal-body p-9");
                builder.AddContent(20, BodyTemplate);
                builder.CloseElement();
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "modal-footer flex-center");
                builder.AddContent(23, FooterTemplate);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
