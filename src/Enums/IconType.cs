/*
 * Lists two icon kinds; unnumbered, so Warning is 0 and Question 1.
 */
namespace BaseRazorClassLibrary.Enums
{
    public enum IconType
    {
        Warning,
        Question
    }
}
