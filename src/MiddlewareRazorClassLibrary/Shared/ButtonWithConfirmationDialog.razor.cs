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
        private ConfirmationModal confirmationModalComponent = null!;

        [Inject] private IStringLocalizer<Resources> localizer { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "type", "button");
            __builder.AddAttribute(2, "disabled", ButtonDisabled);
            __builder.AddAttribute(3, "class", ButtonCss);
            __builder.AddAttribute(4, "onclick",
                Microsoft.AspNetCore.Components.EventCallback.Factory.Create<
                    Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this,
                    (Action)(() => confirmationModalComponent.OpenDialog())));
            __builder.AddContent(5, ChildContent);
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\n\n");
            __builder.OpenComponent<ConfirmationModal>(7);
            __builder.AddComponentParameter(8, "IconType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IconType>(IconType));
            __builder.AddComponentParameter(9, "ConfirmationYesMessage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(localizer["Yes"]));
            __builder.AddComponentParameter(10, "ConfirmationNoMessage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(localizer["No"]));
            __builder.AddComponentParameter(11, "ConfirmationYesAction", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, ConfirmationYesAction)));
            __builder.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(13, (global::Microsoft.AspNetCore.Components.MarkupString)ConfirmationMessage);
            }
            ));
            __builder.AddComponentReferenceCapture(14, (__value) =>
            {
                confirmationModalComponent = (BaseRazorClassLibrary.Shared.ConfirmationModal)__value;
            }
            );
            __builder.CloseComponent();
        }
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public RenderFragment? ChildContent { get; set; }

        [Parameter] public string ButtonCss { get; set; } = null!;

        [Parameter] public bool ButtonDisabled { get; set; }

        [Parameter] public IconType IconType { get; set; }

        [Parameter] public string ConfirmationMessage { get; set; } = null!;

        [Parameter] public EventCallback ConfirmationYesAction { get; set; }
    }
}
