/*
 * Sends a page-view telemetry event when the component initialises and again on each navigation to
 * a different URL. It renders no markup. The last tracked URL is kept in _previousPage, so
 * LocationChanged events for the same address are ignored.
 */
using BaseRazorClassLibrary.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

namespace BaseRazorClassLibrary.Shared
{
    public partial class PageViewTracker : ComponentBase, IDisposable
    {
        private string? _previousPage = null;

        [Inject]
        private IJSRuntime JS { get; set; } = null!;

        [Inject]
        private ITelemetryService telemetryService { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        protected override async Task OnInitializedAsync()
        {
            // This is set before subscribing, because the handler skips every event while
            // _previousPage is still null.
            this._previousPage = NavigationManager.Uri;
            await this.telemetryService.TrackPageView();
            this.NavigationManager.LocationChanged += this.NavigationManager_LocationChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }

        private async void NavigationManager_LocationChanged(object? sender, LocationChangedEventArgs e)
        {
            if (e != null && e.Location != null && _previousPage != null && _previousPage.Equals(e.Location) == false)
            {
                this._previousPage = e.Location;

                // InvokeAsync runs the tracking call through the component's dispatcher rather
                // than directly in the event handler.
                await InvokeAsync(async () =>
                {
                    await this.telemetryService.TrackPageView();
                });
            }
        }

        /// <summary>
        /// Unsubscribing stops the NavigationManager from holding this component and tracking after
        /// it is removed.
        /// </summary>
        public void Dispose()
        {
            this.NavigationManager.LocationChanged -= this.NavigationManager_LocationChanged;
        }
    }
}
