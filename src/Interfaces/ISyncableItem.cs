/*
 * Exposes sync flags, a status string and localized modal text returned as MarkupString, which
 * Blazor renders without HTML-encoding.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Interfaces
{
    public interface ISyncableItem 
    {
        bool IsSynced { get; }
        bool IsSyncing { get; }
        string GetSyncStatus();
        MarkupString GetSyncModalDescription(IStringLocalizer localizer);
    }
}
