/*
 * Lists sync states; lowercased names match the SyncStatusMapper keys, e.g. OutOfSync becomes
 * 'outofsync'.
 */
namespace BaseRazorClassLibrary.Enums
{
    public enum ConnectionSubscriptionSyncStatus
    {
        Synced,
        OutOfSync,
        Syncing
    }
}
