/*
 * Renders three table cells and a confirmation modal for one item that can be both mapped and
 * synced. The first cell shows the mapped text, a "not mapped" label, or a searchable dropdown.
 * The second shows a sync-status badge, and the third holds the enter-mapping, Map or Sync button.
 * Mapping is driven by the private isMapping flag, which is copied from IsMapping on each
 * parameter set, turned on by EnableMapping and turned off after a successful Map click; dropdown
 * clicks write into Item. The Sync button opens the modal captured in syncModal, whose submit
 * button runs SyncAsync: it sets isSyncing around the parent's sync handler and closes the modal
 * only if the item then reports it is syncing.
 */
using BaseRazorClassLibrary.Enums;
using BaseRazorClassLibrary.Interfaces;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Shared
{
    public class TableRowMappingWithSync<TItem> : ComponentBase
        where TItem : IMappableItem, ISyncableItem
    {
        [Parameter, EditorRequired] public TItem Item { get; set; }
        [Parameter, EditorRequired] public EventCallback IsMappingEventCallback { get; set; }
        [Parameter, EditorRequired] public EventCallback<string> SearchEventCallback { get; set; }
        [Parameter, EditorRequired] public EventCallback<TItem> OnMapClickEventCallback { get; set; }
        [Parameter, EditorRequired] public EventCallback<TItem> OnSyncClickEventCallback { get; set; }
        [Parameter, EditorRequired] public string SearchPlaceholder { get; set; }
        [Parameter, EditorRequired] public List<KeyValuePair<string, string>> MapSelectionKeyValues { get; set; }
        [Parameter, EditorRequired] public bool IsSearching { get; set; }
        [Parameter, EditorRequired] public Guid ConnectionId { get; set; }
        [Parameter] public string MapActionTitle { get; set; }
        [Parameter, EditorRequired] public bool IsMapping { get; set; }

        /// <summary>
        /// Local mapping mode: overwritten from IsMapping on each parameter set, and switched on by
        /// EnableMapping without waiting for the parent.
        /// </summary>
        private bool isMapping;
        /// <summary>
        /// True only while SyncAsync awaits the parent's sync handler. While set, both modal footer
        /// buttons are disabled and the Sync label is replaced by a spinner.
        /// </summary>
        private bool isSyncing;
        /// <summary>
        /// Assigned by the reference capture during the first render and null until then. The
        /// handlers that open or close the modal are reached only through events raised after that
        /// render.
        /// </summary>
        private Modal syncModal;
        /// <summary>
        /// Static, so every instance reads the same dictionary from sync-status string to badge CSS
        /// class.
        /// </summary>
        private static IDictionary<string, string> syncStatusMapper = BaseRazorClassLibrary.Constants.MappersToCss.SyncStatusMapper;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            // A mapped item shows only its text here, with no id line under it.
            if (Item.IsMapped)
            {
                builder.OpenElement(1, "span");
                builder.AddAttribute(2, "class", "text-gray-600 fw-semibold fs-6");
                builder.AddContent(3, Item.TextToDisplayIfMapped);
                builder.CloseElement();
            }
            else if (!isMapping)
            {
                builder.OpenElement(4, "span");
                builder.AddAttribute(5, "class", "text-gray-600 fw-semibold fs-6");
                builder.OpenElement(6, "em");
                builder.AddContent(7, localizer["NotMapped"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Mapping mode: typed search text goes to the parent through SearchEventCallback,
                // and the item's current text is the dropdown label.
                builder.OpenComponent<SearchableSelect>(8);
                builder.AddComponentParameter(9, "SearchCallback", EventCallback.Factory.Create<string>(this, SearchEventCallback));
                builder.AddComponentParameter(10, "SearchPlaceholder", SearchPlaceholder);
                builder.AddComponentParameter(11, "IsSearching", IsSearching);
                builder.AddComponentParameter(12, "SelectOptionText", Item.TextToDisplayIfMapped);
                builder.AddComponentParameter(13, "ParentElementSelector", "div.table-responsive.table-allow-spinner.dataTables_wrapper");
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    // With no candidate list, the dropdown body is empty, including the reset
                    // option.
                    if (MapSelectionKeyValues == null)
                    {
                        return;
                    }

                    bool activeFound = false;
                    string selectAnOptionText = localizer["SelectAnOption"].Value;

                    childBuilder.OpenElement(15, "button");
                    childBuilder.AddAttribute(16, "class", "dropdown-item text-muted");
                    childBuilder.AddAttribute(17, "style", "white-space: normal;");
                    // The reset option stores SearchPlaceholder as the text and null as the value,
                    // which disables Map. A blank placeholder makes the click do nothing.
                    childBuilder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickDropdownItem(SearchPlaceholder, null)));
                    childBuilder.AddAttribute(19, "disabled", IsSearching);
                    childBuilder.AddContent(20, selectAnOptionText);
                    childBuilder.CloseElement();

                    foreach (var (text, value) in MapSelectionKeyValues)
                    {
                        string cssClass = "dropdown-item";
                        bool isSelected = false;

                        // Only the first option whose value equals ValueToMap is marked active, so
                        // duplicate values such as two A1 entries highlight just the first.
                        if (!activeFound && Item.ValueToMap != null && Item.ValueToMap.Equals(value))
                        {
                            activeFound = true;
                            isSelected = true;
                            cssClass += " active";
                        }

                        childBuilder.OpenElement(21, "button");
                        childBuilder.AddAttribute(22, "class", cssClass);
                        childBuilder.AddAttribute(23, "style", "white-space: normal;");
                        childBuilder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickDropdownItem(text, value)));
                        childBuilder.AddAttribute(25, "disabled", IsSearching);
                        childBuilder.AddAttribute(26, "aria-selected", isSelected);
                        // Options show their text only; this row has no setting to append the
                        // value.
                        childBuilder.AddContent(27, text);
                        childBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(28, "\n");

            builder.OpenElement(29, "td");
            // There are three outcomes. A mapped item whose status is a key in the mapper gets a
            // badge: status S mapped to class C renders class "badge C badge-lg". A mapped item
            // with an unlisted status gets an empty cell. An unmapped item shows a dash.
            if (Item.IsMapped && syncStatusMapper.ContainsKey(Item.GetSyncStatus()))
            {
                builder.OpenElement(30, "div");
                builder.OpenElement(31, "span");
                builder.AddAttribute(32, "class", "badge " + syncStatusMapper[Item.GetSyncStatus()] + " badge-lg");
                // The status string also serves as the resource key for its displayed text.
                builder.AddContent(33, GetLocalizedSyncStatus(Item.GetSyncStatus()));
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (!Item.IsMapped)
            {
                builder.AddMarkupContent(34, "<span>-</span>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(35, "\n");

            builder.OpenElement(36, "td");
            builder.AddAttribute(37, "class", "text-end");
            // A mapped item offers Sync only while it is neither synced nor already syncing;
            // otherwise the action cell stays empty.
            if (Item.IsMapped)
            {
                if (!Item.IsSynced && !Item.IsSyncing)
                {
                    builder.OpenElement(38, "a");
                    builder.AddAttribute(39, "class", "btn btn-active-color-primary btn-sm");
                    builder.AddAttribute(40, "title", localizer["Sync"].Value);
                    builder.AddAttribute(41, "aria-label", localizer["Sync"].Value);
                    // The lambda reads syncModal at click time, after the reference capture has
                    // set it.
                    builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => syncModal.OpenModal()));
                    builder.AddMarkupContent(43, "<i class=\"ki-duotone ki-arrows-circle fs-2\"><span class=\"path1\"></span>\n                    <span class=\"path2\"></span></i>");
                    builder.CloseElement();
                }
            }
            else if (!isMapping)
            {
                // Unmapped and not in mapping mode: the click runs EnableMapping, and the
                // re-render that follows swaps in the selector and Map button.
                builder.OpenElement(44, "a");
                builder.AddAttribute(45, "class", "btn btn-active-color-primary btn-sm");
                builder.AddAttribute(46, "title", MapActionTitle);
                builder.AddAttribute(47, "aria-label", MapActionTitle);
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EnableMapping));
                builder.AddMarkupContent(49, "<i class=\"ki-outline ki-fasten fs-2\"></i>");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(50, "button");
                builder.AddAttribute(51, "type", "button");
                builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnMapClickedAsync));
                builder.AddAttribute(53, "class", "btn btn-sm btn-primary");
                // Map stays disabled until a non-blank value has been chosen from the dropdown.
                builder.AddAttribute(54, "disabled", string.IsNullOrWhiteSpace(Item.ValueToMap));
                builder.AddContent(55, localizer["Map"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(56, "\n\n");

            // The modal is part of every row's render tree, whatever the mapping state. Its
            // OnClosed event and the confirmed "Not now" button both go to CloseSyncModal.
            builder.OpenComponent<Modal>(57);
            builder.AddComponentParameter(58, "OnClosed", EventCallback.Factory.Create(this, CloseSyncModal));
            builder.AddAttribute(59, "TitleTemplate", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(60, localizer["SyncConnectionSubscriptionOperations"].Value);
            }));
            builder.AddAttribute(61, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenElement(62, "p");
                bodyBuilder.AddAttribute(63, "class", "fw-normal text-gray-800");
                // The description text comes from the item, which is given the localizer to build
                // it.
                bodyBuilder.AddContent(64, Item.GetSyncModalDescription(localizer));
                bodyBuilder.CloseElement();
            }));
            builder.AddAttribute(65, "FooterTemplate", (RenderFragment)(footerBuilder =>
            {
                // "Not now" asks for confirmation before closing and is disabled while isSyncing
                // is true.
                footerBuilder.OpenComponent<ButtonWithConfirmationDialog>(66);
                footerBuilder.AddComponentParameter(67, "ButtonCss", "btn btn-light me-3");
                footerBuilder.AddComponentParameter(68, "ConfirmationMessage", localizer["AreYouSureYouWantToCancel"].Value);
                footerBuilder.AddComponentParameter(69, "ConfirmationYesAction", EventCallback.Factory.Create(this, CloseSyncModal));
                footerBuilder.AddComponentParameter(70, "ButtonDisabled", isSyncing);
                footerBuilder.AddComponentParameter(71, "IconType", IconType.Warning);
                footerBuilder.AddAttribute(72, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(73, localizer["NotNow"].Value);
                }));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(74, "\n        ");

                footerBuilder.OpenElement(75, "button");
                footerBuilder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SyncAsync));
                footerBuilder.AddAttribute(77, "class", "btn btn-primary fw-bolder px-9");
                footerBuilder.AddAttribute(78, "data-kt-users-modal-action", "submit");
                footerBuilder.AddAttribute(79, "disabled", isSyncing);
                // The submit button shows a spinner instead of its label during a sync.
                if (isSyncing)
                {
                    footerBuilder.OpenComponent<SmallSpinner>(80);
                    footerBuilder.CloseComponent();
                }
                else
                {
                    footerBuilder.AddContent(81, localizer["Sync"].Value);
                }
                footerBuilder.CloseElement();
            }));
            // Stores the rendered Modal instance for use by the Sync button, SyncAsync and
            // CloseSyncModal.
            builder.AddComponentReferenceCapture(82, modal => syncModal = (Modal)modal);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each parameter set from the parent resets the local mapping flag to IsMapping.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            isMapping = IsMapping;
        }

        /// <summary>
        /// The parent is told first, so a parent re-render during the callback cannot leave
        /// isMapping false once this returns.
        /// </summary>
        private async Task EnableMapping()
        {
            await IsMappingEventCallback.InvokeAsync();
            isMapping = true;
        }

        /// <summary>
        /// Blank text leaves the item's text and value unchanged.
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
        /// Mapping mode ends only if the parent's handler left Item.IsMapped true; otherwise the
        /// selector stays open for another try.
        /// </summary>
        private async Task OnMapClickedAsync()
        {
            await OnMapClickEventCallback.InvokeAsync(Item);

            if (Item.IsMapped)
            {
                isMapping = false;
            }
        }

        /// <summary>
        /// Setting isSyncing before the await lets the re-render Blazor performs when the handler
        /// first yields show the spinner and disabled buttons. Afterwards the flag clears, and the
        /// modal closes only if Item.IsSyncing is now true, so a sync that did not start leaves the
        /// modal open.
        /// </summary>
        private async Task SyncAsync()
        {
            isSyncing = true;
            await OnSyncClickEventCallback.InvokeAsync(Item);
            isSyncing = false;

            if (Item.IsSyncing)
            {
                await CloseSyncModal();
            }
        }

        /// <summary>
        /// The localizer returns a LocalizedString, which converts implicitly to its Value here.
        /// </summary>
        private string GetLocalizedSyncStatus(string syncStatus) 
        { 
            return localizer[syncStatus];
        }

        /// <summary>
        /// Needs syncModal to have been captured. Each caller is reached from an event on this row
        /// or its modal, which occurs after the first render.
        /// </summary>
        private async Task CloseSyncModal()
        {
            await syncModal.CloseModal();
        }

        [Inject] private IStringLocalizer<Resources> localizer { get; set; }
    }
}
