/*
 * Implements a select-like dropdown whose menu holds a debounced search box and caller-supplied
 * option content. A span shows the selected text or the placeholder and toggles the menu. The
 * menu's visibility comes from a CSS class set on render, while OnDropdownMenuChange keeps a
 * script-side popper in step. Keyups restart a one-shot timer, and InvokeSearchCallback then sends
 * long enough text to SearchCallback. The parent drives IsSearching and SelectOptionText, which
 * OnParametersSetAsync uses to hold the menu open during a search and to close it once a new
 * option arrives.
 */
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;

namespace BaseRazorClassLibrary.Shared
{
    public class SearchableSelect : ComponentBase, IAsyncDisposable
    {
        private const string SearchIconMarkup =
            "<span class=\"svg-icon svg-icon-3 position-absolute ms-3 z-index-4\"><svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"24px\" height=\"24px\" viewBox=\"0 0 24 24\" version=\"1.1\"><g stroke=\"none\" stroke-width=\"1\" fill=\"none\" fill-rule=\"evenodd\"><rect x=\"0\" y=\"0\" width=\"24\" height=\"24\"></rect>\n" +
            "<path d=\"M14.2928932,16.7071068 C13.9023689,16.3165825 13.9023689,15.6834175 14.2928932,15.2928932 C14.6834175,14.9023689 15.3165825,14.9023689 15.7071068,15.2928932 L19.7071068,19.2928932 C20.0976311,19.6834175 20.0976311,20.3165825 19.7071068,20.7071068 C19.3165825,21.0976311 18.6834175,21.0976311 18.2928932,20.7071068 L14.2928932,16.7071068 Z\" fill=\"currentColor\" fill-rule=\"nonzero\" opacity=\"0.3\"></path>\n" +
            "<path d=\"M11,16 C13.7614237,16 16,13.7614237 16,11 C16,8.23857625 13.7614237,6 11,6 C8.23857625,6 6,8.23857625 6,11 C6,13.7614237 8.23857625,16 11,16 Z M11,18 C7.13400675,18 4,14.8659932 4,11 C4,7.13400675 7.13400675,4 11,4 C14.8659932,4 18,7.13400675 18,11 C18,14.8659932 14.8659932,18 11,18 Z\" fill=\"currentColor\" fill-rule=\"nonzero\"></path></g></svg></span>";

        /// <summary>
        /// True while the menu is shown. It drives the show/d-none class and aria-expanded, and
        /// decides whether the popper is created or destroyed.
        /// </summary>
        private bool isDropdownExpanded;
        private string _currentSearchValue = string.Empty;
        private bool _hasInitialized = false;
        /// <summary>
        /// The last SelectOptionText seen. OnParametersSetAsync compares against it to detect a
        /// newly chosen option, and the toggle span displays it.
        /// </summary>
        private string _storedSelectOptionText;

        // Timer/Delay work
        private System.Timers.Timer _timer;

        // HTML div reference
        private ElementReference dropdownDiv;

        // to be able to reference the current instance of the component and call methods from JS.
        private DotNetObjectReference<SearchableSelect> objRef;

        //component ids
        private string uniqueId;
        private string dropdownMenuId;
        private string spanId;
        private string dropdownId;
        private string inputId;

        /// <summary>
        /// The previous value of the IsSearching parameter, used to notice when a search finishes.
        /// </summary>
        private bool isSearching;

        [Inject]
        private IStringLocalizer<Resources> localizer { get; set; }

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<string> SearchCallback { get; set; }

        [Parameter, EditorRequired]
        public string SearchPlaceholder { get; set; }

        [Parameter, EditorRequired]
        public bool IsSearching { get; set; }

        [Parameter, EditorRequired]
        public string SelectOptionText { get; set; }

        [Parameter, EditorRequired]
        public string ParentElementSelector { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public int MinimumSearchCharacters { get; set; } = 3;

        [Parameter]
        public int TimerPeriodInMiliseconds { get; set; } = 1500;

        [Parameter]
        public bool IsDisabled { get; set; }

        [Parameter]
        public string InputId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing is rendered until OnInitialized has assigned the element ids that the markup
            // and the script calls use.
            if (!_hasInitialized)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dropdown");
            builder.AddAttribute(2, "id", dropdownId);
            // Keydown on the wrapper catches Escape pressed in the span or the search input,
            // because the event bubbles up to it.
            builder.AddAttribute(3, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
            // The captured reference is filled in only after rendering, which is why the script
            // registration waits for OnAfterRenderAsync.
            builder.AddElementReferenceCapture(4, element => dropdownDiv = element);

            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "tabindex", "0");
            builder.AddAttribute(7, "class", "form-select");
            builder.AddAttribute(8, "id", spanId);
            builder.AddAttribute(9, "style", "cursor:default;");
            builder.AddAttribute(10, "aria-haspopup", "true");
            builder.AddAttribute(11, "aria-expanded", isDropdownExpanded);
            builder.AddAttribute(12, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnSpanKeyDown));
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExpandDropdown));
            var displayedText = string.IsNullOrWhiteSpace(_storedSelectOptionText) ? SearchPlaceholder : _storedSelectOptionText;
            builder.AddContent(14, displayedText);
            builder.CloseElement();

            // The menu stays in the tree and is only hidden with d-none, so the search input and
            // the child content keep their state while collapsed.
            var visibilityClass = isDropdownExpanded ? "show" : "d-none";
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", $"dropdown-menu {visibilityClass} w-100");
            builder.AddAttribute(17, "id", dropdownMenuId);
            builder.AddAttribute(18, "aria-labelledby", spanId);

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "d-flex align-items-center position-relative my-1 w-100 w-sm-unset px-2");
            builder.AddMarkupContent(21, SearchIconMarkup);

            builder.OpenElement(22, "input");
            builder.AddAttribute(23, "id", inputId);
            builder.AddAttribute(24, "aria-label", SearchPlaceholder);
            builder.AddAttribute(25, "type", "text");
            builder.AddAttribute(26, "class", "form-control ps-9");
            builder.AddAttribute(27, "placeholder", SearchPlaceholder);
            // The search box is locked while IsSearching is true, so its text cannot change until
            // the parent reports that the search is over.
            builder.AddAttribute(28, "disabled", IsSearching || IsDisabled);
            builder.AddAttribute(29, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyUpEventHandler));
            builder.AddAttribute(30, "value", BindConverter.FormatValue(_currentSearchValue));
            builder.AddAttribute(31, "oninput", EventCallback.Factory.CreateBinder(this, value => _currentSearchValue = value, _currentSearchValue));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            if (IsSearching)
            {
                builder.OpenComponent<SmallSpinner>(32);
                builder.AddComponentParameter(33, nameof(SmallSpinner.AdditionalCssClasses), "position-absolute z-index-5 r-4");
                builder.CloseComponent();
            }
            builder.CloseElement();

            if (ChildContent is not null)
            {
                builder.AddContent(34, ChildContent);
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // sets the component ID become available so that it can be passed to the JS for the event handling.
                objRef = DotNetObjectReference.Create(this);

                await jsRuntime.InvokeVoidAsync("addOutsideDropdownClickListener", objRef, dropdownDiv, uniqueId);
                await jsRuntime.InvokeVoidAsync("addDropdownMutationObserver", objRef, dropdownDiv, uniqueId);
            }
        }

        [JSInvokable] //called from JavaScript, and it stands for "Invoke Callable"
        public async Task CloseDropdown()
        {
            isDropdownExpanded = false; // close the dropdown
            await OnDropdownMenuChange();
            // The call arrives from script rather than through a Blazor event, so nothing
            // re-renders unless StateHasChanged is called.
            StateHasChanged();
        }

        protected override void OnInitialized()
        {
            // A fresh GUID per instance keeps the element ids distinct when several of these
            // dropdowns share a page.
            uniqueId = Guid.NewGuid().ToString();

            // A supplied InputId overrides only the input's id, while the other ids always derive
            // from the GUID.
            inputId = InputId;
            if (string.IsNullOrWhiteSpace(inputId))
            {
                inputId = GenerateInputId(uniqueId);
            }

            // we are putting a delay on the callback invokation on changes to the search input
            _timer = new System.Timers.Timer(TimerPeriodInMiliseconds);
            _timer.Elapsed += InvokeSearchCallback;
            // AutoReset false fires once per restart. The period is read only here, so later
            // changes to TimerPeriodInMiliseconds do not alter the delay.
            _timer.AutoReset = false;

            // Seeding the stored text with the same reference makes the first OnParametersSetAsync
            // see no change and leave the menu alone.
            _storedSelectOptionText = SelectOptionText;
            dropdownId = $"dropdown-{uniqueId}";
            spanId = $"dropdown-menu-toggler-{uniqueId}";
            this.dropdownMenuId = $"dropdown-menu-{uniqueId}";
            _hasInitialized = true;
        }

        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            // A true-to-false change of IsSearching between parameter sets marks a finished
            // search. This path passes ParentElementSelector, which the toggle path in
            // OnDropdownMenuChange does not.
            if (isSearching is true && IsSearching is false)
            {
                // re-create the dropdown, if !IsFetchingResults && destroyed via the js method.
                await jsRuntime.InvokeVoidAsync("createDropdownPopper", this.dropdownMenuId, dropdownId, ParentElementSelector);
                isSearching = false;
            }

            // While searching, the menu is forced open and the flag is recorded so the next
            // parameter set can see the search end.
            if (IsSearching)
            {
                isDropdownExpanded = true; // open dropdown while data is being fetched
                isSearching = true;
            }

            // When no search is running, the reference check also closes the menu for text that
            // StoredSelectOptionsDiffers accepts. For example, stored null and new '  ' pass that
            // method's check but differ by reference, so the menu closes.
            if (StoredSelectOptionsDiffers() is true || (IsSearching is false && !ReferenceEquals(_storedSelectOptionText, SelectOptionText)))
            {
                // Close dropdown when option is selected from the dropdown menu.
                isDropdownExpanded = false;
                await OnDropdownMenuChange();
            }

            // Stored after the comparison, so the next parameter set compares against this value.
            _storedSelectOptionText = SelectOptionText;
        }

        public async ValueTask DisposeAsync()
        {
            // Releases the reference handed to script on the first render, along with the timer.
            _timer?.Dispose();
            objRef?.Dispose();
        }

        private string GenerateInputId(string uniqueIdentifier)
        {
            return $"dropdown-input-{uniqueIdentifier}";
        }

        /// <summary>
        /// Checks whether a dropdown item has been selected.
        /// 
        /// This is done by comparing the stored _storedSelectOptionText and the new value.
        /// As it's passed in via a Parameter and that will update the component.
        /// </summary>
        /// <returns></returns>
        private bool StoredSelectOptionsDiffers()
        {
            // Returns true when nothing was stored and the new text is non-blank, or when stored
            // text exists and is not ordinally equal to the new text. For example, stored 'Apple'
            // with new null gives true, stored '' with new null gives true, and stored null with
            // new null gives false.
            if ((_storedSelectOptionText is null
                && !string.IsNullOrWhiteSpace(SelectOptionText)) || (SelectOptionText is null
                && !string.IsNullOrWhiteSpace(_storedSelectOptionText)))
            {
                return true;
            }
            return _storedSelectOptionText is not null && !_storedSelectOptionText.Equals(SelectOptionText);
        }

        private async Task HandleKeyDown(KeyboardEventArgs e)
        {
            // The key is lowercased, so 'Escape' matches whatever casing arrives.
            if (e?.Key is not null && e.Key.ToLower().Equals("escape"))
            {
                isDropdownExpanded = false;
                await OnDropdownMenuChange();
            }
        }

        private async Task OnSpanKeyDown(KeyboardEventArgs e)
        {
            // Code names the physical key, so both the main Enter key and numpad Enter open the
            // menu. Unlike a click, this path never closes it.
            if (String.IsNullOrWhiteSpace(e?.Code))
            {
                return;
            }

            var code = e.Code.ToLower();
            if (code.Equals("enter") || code.Equals("numpadenter"))
            {
                isDropdownExpanded = true;
                await OnDropdownMenuChange();
            }
        }

        private async Task OnExpandDropdown(MouseEventArgs args)
        {
            isDropdownExpanded = !isDropdownExpanded;
            await OnDropdownMenuChange();
        }

        /// <summary>
        /// Hides or shows the dropdown menu div.
        /// d-none dictates the style, but we have to manipulate the class for Conditional rendering.
        /// </summary>
        private async Task OnDropdownMenuChange()
        {
            // BuildRenderTree's class shows or hides the menu. This method only keeps the
            // script-side popper in step, creating it without a parent selector on open and
            // destroying it on close.
            if (isDropdownExpanded is true)
            {
                await jsRuntime.InvokeVoidAsync("createDropdownPopper", dropdownMenuId, this.dropdownId);
                return;
            }
            await jsRuntime.InvokeVoidAsync("destroyDropdownPopper", this.dropdownMenuId);
        }

        /// <summary>
        /// https://developer.mozilla.org/en-US/docs/Web/API/UI_Events/Keyboard_event_key_values
        /// To use event.key, the browser must support both the UI Events KeyboardEvent key and the UI_Events KeyboardEvent key with Value Modifiers specification.
        /// </summary>
        /// <param name="e"></param>
        private void KeyUpEventHandler(KeyboardEventArgs e)
        {
            // Navigation and modifier keys do not restart the timer, so moving the caret or
            // pressing Shift triggers no search. Backspace and Delete are not in the set, so they
            // still restart it.
            if (e?.Key is not null && keysToIgnore.Contains(e.Key.ToLower()) is false )
            {
                _timer.Stop();
                _timer.Start();
            }
        }

        private async void InvokeSearchCallback(Object source, ElapsedEventArgs e)
        {
            // Blank text, or text shorter than MinimumSearchCharacters, sends nothing, so clearing
            // the box never fires the callback. With the default of 3, 'ab' is skipped, while '
            // ab' counts as 3 characters and is sent.
            if (!string.IsNullOrWhiteSpace(_currentSearchValue) && _currentSearchValue.Length >= MinimumSearchCharacters)
            {
                try
                {
                    // Elapsed fires on a timer thread, so InvokeAsync moves the call onto the
                    // component's dispatcher. Failures go to DispatchExceptionAsync so that the
                    // renderer's error handling sees them.
                    await InvokeAsync(() => SearchCallback.InvokeAsync(_currentSearchValue));
                }
                catch (Exception exception)
                {
                    await DispatchExceptionAsync(exception);
                }
            }
        }


        /// <summary>
        /// Entries are lowercase because the default HashSet comparer is case-sensitive and
        /// KeyUpEventHandler lowercases the key before the lookup.
        /// </summary>
        private static readonly HashSet<string> keysToIgnore = new HashSet<string>() { "control", "alt",
            "shift", "meta", "contextmenu", "altgraph", "capslock", "fn", "fn12", "fnlock",
            "hyper", "numlock", "scrolllock", "super", "symbol",
            "symbollock", "tab", "arrowdown", "arrowleft", "arrowright", "arrowup", "end",
            "home", "pagedown", "pageup", "crsel", "escape", "pause", "help", "play", "finish",
            "zoomin", "zoomout", "insert", "printscreen"
        };
    }
}
