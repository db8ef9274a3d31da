/*
 * Lists providers with explicit values, so reordering members leaves each number unchanged.
 */
namespace BaseRazorClassLibrary.Enums
{
    public enum Providers
    {
        Microsoft = 0,
        Broadcom = 1,
        Kaspersky = 2,
        Generic = 3
    }
}
