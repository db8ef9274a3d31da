/*
 * Renders a search text input, wrapped together with SearchByElement in an input-group div when
 * that fragment is given. It keeps no timer or search logic of its own. The input's value comes
 * from the searchValue parameter, and each keyup is forwarded to the parent through the
 * KeyUpEventHandler callback, so the parent does any debouncing or searching.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BaseRazorClassLibrary.Shared
{
    public class SearchInputGroup: ComponentBase
    {
        [Parameter]
        public bool IsFetchingResults { get; set; }

        [Parameter]
        public string SearchPlaceholder { get; set; }

        [Parameter]
        public RenderFragment SearchByElement { get; set; }

        [Parameter]
        public string searchValue { get; set; }

        [Parameter]
        public EventCallback<KeyboardEventArgs> KeyUpEventHandler { get; set; }

        [Parameter]
        public string InputCssClasses { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (SearchByElement is not null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "input-group align-items-center");
                // The region lets RenderInput number its frames from 0 without clashing with the
                // sequence numbers used here.
                builder.OpenRegion(2);
                RenderInput(builder);
                builder.CloseRegion();
                builder.AddContent(3, SearchByElement);
                builder.CloseElement();
                return;
            }

            builder.OpenRegion(4);
            RenderInput(builder);
            builder.CloseRegion();
        }

        private void RenderInput(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "disabled", IsFetchingResults);
            builder.AddAttribute(2, "type", "text");
            builder.AddAttribute(3, "maxlength", "40");
            // The parent's callback is wrapped in one owned by this component, so a keyup
            // re-renders this component and also reaches the parent.
            builder.AddAttribute(4, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => KeyUpEventHandler.InvokeAsync(e)));
            builder.AddAttribute(5, "class", GetInputCss());
            builder.AddAttribute(6, "placeholder", SearchPlaceholder);
            builder.AddAttribute(7, "value", BindConverter.FormatValue(searchValue));
            // Typing writes into searchValue on this instance only, so when the parent next sets
            // parameters, the value it passes replaces what was typed.
            builder.AddAttribute(8, "oninput", EventCallback.Factory.CreateBinder(this, value => searchValue = value, searchValue));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }

        private string GetInputCss()
        {
            // Non-blank InputCssClasses replace the default class list entirely.
            if (!string.IsNullOrWhiteSpace(InputCssClasses))
            {
                return InputCssClasses;
            }
            return "form-control form-control-solid mw-sm-300px ps-13";
        }
    }
}
