using Bunit;
using Microsoft.Extensions.DependencyInjection;

namespace BaseRazorClassLibrary.Tests;

/// <summary>A bUnit context with the library's localization, as a host registers it; JS interop answered by bUnit.</summary>
public abstract class ComponentTestContext : BunitContext
{
    protected ComponentTestContext()
    {
        Services.AddLocalization();
        JSInterop.Mode = JSRuntimeMode.Loose;
    }
}
