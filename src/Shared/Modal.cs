using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BaseRazorClassLibrary.Shared
{
    public class Modal : ComponentBase
    {
        private bool showModal = false;

        [Parameter] public EventCallback OnClosed { get; set; }

        [Parameter] public RenderFragment? TitleTemplate { get; set; }

        [Parameter] public RenderFragment? BodyTemplate { get; set; }

        [Parameter] public RenderFragment? FooterTemplate { get; set; }

        public void OpenModal()
        {
            showModal = true;
            StateHasChanged();
        }

        public Task CloseModal()
        {
            showModal = false;
            return InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (showModal)
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "swal2-container swal2-center swal2-backdrop-show");
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "modal d-block");
                __builder.OpenElement(4, "div");
                __builder.AddAttribute(5, "class", "modal-dialog modal-dialog-centered grid-center w-650px");
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "class", "modal-content");
                __builder.OpenElement(8, "div");
                __builder.AddAttribute(9, "class", "modal-header");
                __builder.OpenElement(10, "h3");
                __builder.AddAttribute(11, "class", "modal-title");
                __builder.AddContent(12, TitleTemplate);
                __builder.CloseElement();
                __builder.OpenElement(13, "button");
                __builder.AddAttribute(14, "type", "button");
                __builder.AddAttribute(15, "class", "btn btn-icon btn-sm btn-active-light-primary ms-2");
                __builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClosed.InvokeAsync()));
                __builder.OpenComponent<CloseButton>(17);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "modal-body p-9");
                __builder.AddContent(20, BodyTemplate);
                __builder.CloseElement();
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "modal-footer flex-center");
                __builder.AddContent(23, FooterTemplate);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
    }
}
