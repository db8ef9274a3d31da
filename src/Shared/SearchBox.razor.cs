/*
 * Renders a debounced text search field: a wrapper div, an optional label, an icon, the input and,
 * when SearchByElement is given, that element beside it in an input group. Typing updates
 * searchValue through the oninput binder, while each keyup restarts a 750 ms one-shot timer. Only
 * when that timer elapses without another keyup does InvokeCallback pass the text to
 * SearchEventCallback. OnInitialized creates the timer and sets a default minimum length, and
 * Dispose releases the timer.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Timers;

namespace BaseRazorClassLibrary.Shared
{
    public class SearchBox:ComponentBase, IDisposable
    {
        /// <summary>
        /// Written as raw markup through AddMarkupContent whenever IconElement is not supplied.
        /// </summary>
        private const string DefaultIconMarkup =
            "<i class=\"ki-duotone ki-magnifier fs-3 position-absolute ms-5\"><span class=\"path1\"></span>\n<span class=\"path2\"></span></i>";

        [Parameter]
        public string DivClass { get; set; } = "d-flex align-items-center position-relative my-1 w-100 w-sm-unset";

        [Parameter]
        public string SearchPlaceholder { get; set; }

        [Parameter]
        public EventCallback<string> SearchEventCallback { get; set; }

        [Parameter]
        public string InputCssClasses { get; set; }

        [Parameter]
        public RenderFragment IconElement { get; set; }

        [Parameter]
        public RenderFragment SearchByElement { get; set; }

        [Parameter]
        public int? MinSearchLength { get; set; }

        [Parameter]
        public bool IsFetchingResults { get; set; }

        [Parameter]
        public string Style { get; set; }

        [Parameter]
        public string Label { get; set; }

        /// <summary>
        /// Stays null until the first input event, and InvokeCallback skips a null value.
        /// </summary>
        private string searchValue { get; set; }

        private System.Timers.Timer timer;

        private const int timerPeriod = 750;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", DivClass);
            builder.AddAttribute(2, "style", Style);

            if (!string.IsNullOrEmpty(Label))
            {
                builder.OpenElement(3, "label");
                builder.AddAttribute(4, "class", "form-label");
                builder.AddContent(5, Label);
                builder.CloseElement();

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "d-flex align-items-center position-relative");
                // Regions give the helper methods their own sequence-number space, so their
                // numbering from 0 cannot clash with the numbers used here.
                builder.OpenRegion(8);
                RenderSearchContent(builder);
                builder.CloseRegion();
                builder.CloseElement();
            }
            else
            {
                builder.OpenRegion(9);
                RenderSearchContent(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        private void RenderSearchContent(RenderTreeBuilder builder)
        {
            // The two branches use different sequence numbers, so the diff replaces the content
            // when IconElement is added or removed.
            if (IconElement is null)
            {
                builder.AddMarkupContent(0, DefaultIconMarkup);
            }
            else
            {
                builder.AddContent(1, IconElement);
            }

            if (SearchByElement is not null)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "input-group align-items-center");
                builder.OpenRegion(4);
                RenderInput(builder);
                builder.CloseRegion();
                builder.AddContent(5, SearchByElement);
                builder.CloseElement();
            }
            else
            {
                builder.OpenRegion(6);
                RenderInput(builder);
                builder.CloseRegion();
            }
        }

        private void RenderInput(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "disabled", IsFetchingResults);
            builder.AddAttribute(2, "type", "text");
            builder.AddAttribute(3, "maxlength", "40");
            builder.AddAttribute(4, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyUpEventHandler));
            builder.AddAttribute(5, "class", GetInputCss());
            builder.AddAttribute(6, "placeholder", SearchPlaceholder);
            // Together with oninput this forms a two-way binding, and SetUpdatesAttributeName
            // tells the renderer that the handler already keeps value current.
            builder.AddAttribute(7, "value", BindConverter.FormatValue(searchValue));
            builder.AddAttribute(8, "oninput", EventCallback.Factory.CreateBinder(this, value => searchValue = value, searchValue));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            timer = new System.Timers.Timer(timerPeriod);
            timer.Elapsed += InvokeCallback;
            timer.AutoReset = false;

            if (MinSearchLength is null)
            {
                // An unset minimum becomes 3, because a null int? would make the length comparison
                // in InvokeCallback false for every length.
                MinSearchLength = 3;
            }
        }

        private void KeyUpEventHandler(KeyboardEventArgs e)
        {
            // Stop then Start restarts the countdown, so quickly typing 'abc' yields one elapsed
            // event 750 ms after the last key, not three.
            timer.Stop();
            timer.Start();
        }

        private async void InvokeCallback(Object source, ElapsedEventArgs e)
        {
            // Searches for non-blank text of at least MinSearchLength, or for empty text so that
            // clearing the box is reported too. With a minimum of 3, 'ab' and '  ' are skipped
            // while 'abc' and '' are sent.
            if (searchValue is not null && ((!string.IsNullOrWhiteSpace(searchValue) && searchValue.Length >= MinSearchLength)
                || string.IsNullOrEmpty(searchValue))
                )
            {
                try
                {
                    // Elapsed fires on a timer thread, so InvokeAsync moves the callback onto the
                    // component's dispatcher. Failures go to DispatchExceptionAsync so that the
                    // renderer's error handling sees them.
                    await InvokeAsync(() => SearchEventCallback.InvokeAsync(searchValue));
                }
                catch (Exception exception)
                {
                    await DispatchExceptionAsync(exception);
                }
            }
        }

        private string GetInputCss()
        {
            // Supplied InputCssClasses replace the default class list entirely rather than adding
            // to it.
            if (string.IsNullOrWhiteSpace(InputCssClasses))
            {
                return "form-control form-control-solid mw-sm-300px ps-13";
            }
            return InputCssClasses;
        }

        public void Dispose()
        {
            timer?.Dispose();
        }
    }
}
