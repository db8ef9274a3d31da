/*
 * Renders two table cells for one mappable item. The first cell shows the mapped text, a "not
 * mapped" label, or a searchable dropdown of candidate values. The second cell shows either the
 * button that enters mapping mode or the Map button that commits the choice. The private isMapping
 * flag picks the state: it is copied from IsMapping on each parameter set, switched on by
 * EnableMapping after the parent is told, and switched off after a Map click only if the parent's
 * handler left the item mapped. Dropdown clicks write the chosen text and value straight into
 * Item, so the Map button and the parent both read the selection from the item.
 */
using BaseRazorClassLibrary.Interfaces;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class TableRowMapping<TItem> : ComponentBase
        where TItem : IMappableItem
    {
        /// <summary>
        /// Shared with the parent: dropdown clicks overwrite its TextToDisplayIfMapped and
        /// ValueToMap, and the same instance is passed back through OnMapClickEventCallback.
        /// </summary>
        [Parameter, EditorRequired] public TItem Item { get; set; }
        [Parameter, EditorRequired] public EventCallback IsMappingEventCallback { get; set; }
        [Parameter, EditorRequired] public EventCallback<string> SearchEventCallback { get; set; }
        [Parameter, EditorRequired] public EventCallback<TItem> OnMapClickEventCallback { get; set; }
        [Parameter, EditorRequired] public string SearchPlaceholder { get; set; }
        [Parameter, EditorRequired] public List<KeyValuePair<string, string>> MapSelectionKeyValues { get; set; }
        [Parameter, EditorRequired] public bool IsSearching { get; set; }
        [Parameter] public string MapActionTitle { get; set; }
        [Parameter, EditorRequired] public bool IsMapping { get; set; }

        /// <summary>
        /// When true, each option shows its text followed by its value, so text Alpha with value A1
        /// displays as "Alpha - A1". Matching against ValueToMap still uses the value alone.
        /// </summary>
        [Parameter]
        public bool ShowSelectionValue { get; set; }

        /// <summary>
        /// Local view of mapping mode, kept apart from the IsMapping parameter so EnableMapping can
        /// turn it on without waiting for the parent to pass a new value.
        /// </summary>
        private bool isMapping;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            // A mapped item shows its text whatever isMapping holds, so a mapped row never shows
            // the selector.
            if (Item.IsMapped)
            {
                builder.OpenElement(1, "span");
                builder.AddAttribute(2, "class", "text-gray-600 fw-semibold fs-6");
                builder.AddContent(3, Item.TextToDisplayIfMapped);
                builder.CloseElement();

                if (Item.IdToDisplayIfMapped != string.Empty)
                {
                    builder.OpenElement(4, "div");
                    builder.AddAttribute(5, "class", "fw-normal fs-7 text-muted");
                    builder.AddContent(6, Item.IdToDisplayIfMapped);
                    builder.CloseElement();
                }
            }
            else if (!isMapping)
            {
                builder.OpenElement(7, "span");
                builder.AddAttribute(8, "class", "text-gray-600 fw-semibold fs-6");
                builder.OpenElement(9, "em");
                builder.AddContent(10, localizer["NotMapped"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Mapping mode: the dropdown forwards typed search text to the parent through
                // SearchEventCallback and shows the item's current text as its label.
                builder.OpenComponent<SearchableSelect>(11);
                builder.AddComponentParameter(12, "SearchCallback", EventCallback.Factory.Create<string>(this, SearchEventCallback));
                builder.AddComponentParameter(13, "SearchPlaceholder", SearchPlaceholder);
                builder.AddComponentParameter(14, "IsSearching", IsSearching);
                builder.AddComponentParameter(15, "SelectOptionText", Item.TextToDisplayIfMapped);
                builder.AddComponentParameter(16, "ParentElementSelector", "div.table-responsive.table-allow-spinner.dataTables_wrapper");
                builder.AddAttribute(17, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    // With no candidate list, the dropdown body is empty, and the reset option is
                    // not shown either.
                    if (MapSelectionKeyValues == null)
                    {
                        return;
                    }

                    bool activeFound = false;
                    string selectAnOptionText = localizer["SelectAnOption"].Value;

                    childBuilder.OpenElement(18, "button");
                    childBuilder.AddAttribute(19, "class", "dropdown-item text-muted");
                    childBuilder.AddAttribute(20, "style", "white-space: normal;");
                    // The reset option writes SearchPlaceholder as the text and null as the value.
                    // This clears the selection and disables Map. If SearchPlaceholder is blank,
                    // OnClickDropdownItem ignores the click.
                    childBuilder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickDropdownItem(SearchPlaceholder, null)));
                    childBuilder.AddAttribute(22, "disabled", IsSearching);
                    childBuilder.AddContent(23, selectAnOptionText);
                    childBuilder.CloseElement();

                    foreach (var (text, value) in MapSelectionKeyValues)
                    {
                        string cssClass = "dropdown-item";
                        bool isSelected = false;
                        string displayText = text;

                        if (ShowSelectionValue)
                        {
                            displayText = displayText + " - " + value;
                        }

                        // Only the first option whose value equals ValueToMap is marked active.
                        // With two options both valued A1 and ValueToMap set to A1, the second
                        // renders as a plain dropdown item with aria-selected false.
                        if (!activeFound && Item.ValueToMap != null && Item.ValueToMap.Equals(value))
                        {
                            activeFound = true;
                            isSelected = true;
                            cssClass += " active";
                        }

                        childBuilder.OpenElement(24, "button");
                        childBuilder.AddAttribute(25, "class", cssClass);
                        childBuilder.AddAttribute(26, "style", "white-space: normal;");
                        // text and value are per-iteration variables, so each option's lambda
                        // captures its own pair.
                        childBuilder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickDropdownItem(text, value)));
                        childBuilder.AddAttribute(28, "disabled", IsSearching);
                        childBuilder.AddAttribute(29, "aria-selected", isSelected);
                        childBuilder.AddContent(30, displayText);
                        childBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n");

            builder.OpenElement(32, "td");
            builder.AddAttribute(33, "class", "text-end");
            if (!Item.IsMapped)
            {
                if (!isMapping)
                {
                    builder.OpenElement(34, "a");
                    builder.AddAttribute(35, "class", "btn btn-active-color-primary btn-sm");
                    builder.AddAttribute(36, "title", MapActionTitle);
                    builder.AddAttribute(37, "aria-label", MapActionTitle);
                    // Enters mapping mode. Once EnableMapping finishes, the component re-renders
                    // and the selector and Map button take the place of this button.
                    builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EnableMapping));
                    builder.AddMarkupContent(39, "<i class=\"ki-outline ki-fasten fs-2\"></i>");
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(40, "button");
                    builder.AddAttribute(41, "type", "button");
                    builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnMapClickedAsync));
                    builder.AddAttribute(43, "class", "btn btn-sm btn-primary");
                    // Map stays disabled until a non-blank value is chosen, for example after the
                    // reset option sets ValueToMap to null.
                    builder.AddAttribute(44, "disabled", string.IsNullOrWhiteSpace(Item.ValueToMap));
                    builder.AddContent(45, localizer["Map"].Value);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Runs whenever the parent supplies parameters. A parent re-render therefore resets the
        /// local flag to IsMapping and replaces any value set by EnableMapping or
        /// OnMapClickedAsync.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            isMapping = IsMapping;
        }

        /// <summary>
        /// The parent is notified first. Setting the flag afterwards means a parent re-render
        /// during the callback, which copies IsMapping into isMapping, cannot leave the row outside
        /// mapping mode.
        /// </summary>
        private async Task EnableMapping()
        {
            await IsMappingEventCallback.InvokeAsync();
            isMapping = true;
        }

        /// <summary>
        /// Blank text, whether from an option or from a blank SearchPlaceholder on the reset
        /// option, leaves the item untouched.
        /// </summary>
        private void OnClickDropdownItem(string text, string value)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            Item.TextToDisplayIfMapped = text;
            Item.ValueToMap = value;
        }

        /// <summary>
        /// If the parent's handler does not leave Item.IsMapped true, mapping mode stays on so the
        /// user can pick again and retry.
        /// </summary>
        private async Task OnMapClickedAsync()
        {
            await OnMapClickEventCallback.InvokeAsync(Item);

            if (Item.IsMapped)
            {
                isMapping = false;
            }
        }

        [Inject] private IStringLocalizer<Resources> localizer { get; set; }
    }
}
