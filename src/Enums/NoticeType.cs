/*
 * Lists notice kinds; implicit values run from Info at 0 to Success at 3.
 */
namespace BaseRazorClassLibrary.Enums
{
    public enum NoticeType
    {
        Info,
        Warning,
        Danger,
        Success
    }
}
