/*
 * Declares dashboard reads with nullable results, a carousel update that returns the raw HTTP
 * response, and a bool check named for whether a carousel exists; all take a cancellation token.
 */
using BaseRazorClassLibrary.ViewModels.Dashboard;

namespace BaseRazorClassLibrary.Services;

public interface IDashboardService
{
    Task<DashboardSummaryViewModel?> GetDashboardSummary(CancellationToken cancellationToken);
    Task<List<CarouselPanelViewModel>?> GetDashboardCarousel(CancellationToken cancellationToken);
    Task<List<CarouselPanelViewModel>?> GetDashboardEditableCarousel(CancellationToken cancellationToken);
    Task<HttpResponseMessage> UpdateDashboardCarousel(List<CarouselPanelUpdateViewModel> carouselPanels, CancellationToken cancellationToken);
    Task<bool> HasDashboardCarousel(CancellationToken cancellationToken);
}
