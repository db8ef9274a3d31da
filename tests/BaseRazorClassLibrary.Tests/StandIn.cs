using System.Text.Json.Nodes;
using BaseRazorClassLibrary.Constants;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using StandInApi;

namespace BaseRazorClassLibrary.Tests;

/// <summary>
/// The stand-in portal API hosted in the test, and the named clients a host registers pointing at it.
/// </summary>
public sealed class StandIn : IAsyncDisposable
{
    /// <summary>
    /// Only these names are registered.
    /// </summary>
    private static readonly string[] ClientNames =
    {
        HttpConstants.CloudCockpitAPIAuthenticatedClient,
        HttpConstants.CloudCockpitAPIUnauthenticatedClient,
        HttpConstants.CloudCockpitAPIAuthenticatedNoErrorHandlingClient,
        HttpConstants.CloudCockpitAPITelemetryAuthenticatedClient,
        HttpConstants.ExternalFilesClient
    };

    private readonly WebApplication app;

    public PortalApiStandIn Api { get; }
    public IHttpClientFactory ClientFactory { get; }

    private StandIn(WebApplication app)
    {
        this.app = app;
        Api = app.Services.GetRequiredService<PortalApiStandIn>();
        var services = new ServiceCollection();
        AddClients(services);
        // A provider of its own lets a test use the clients without a host; a host registers the
        // same clients by calling AddClients on its own collection.
        ClientFactory = services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
    }

    public static StandIn Start(string seedJson = "{}")
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseTestServer();
        // The seed must parse to a JSON object; "null", an array or a scalar throws here.
        var app = PortalApiStandIn.Build(builder, JsonNode.Parse(seedJson)!.AsObject());
        app.StartAsync().GetAwaiter().GetResult();
        return new StandIn(app);
    }

    public void AddClients(IServiceCollection services)
    {
        var server = app.GetTestServer();
        foreach (var name in ClientNames)
        {
            // Each named client reaches the test server in process through its handler, with the
            // server's base address, so relative request paths resolve against it and nothing goes
            // over the network.
            services.AddHttpClient(name, client => client.BaseAddress = server.BaseAddress)
                .ConfigurePrimaryHttpMessageHandler(() => new BrowserLikeHandler(server.CreateHandler()));
        }
    }

    /// <summary>The requests received so far, as "METHOD /path?query" with the query unescaped.</summary>
    public IEnumerable<string> Requests => Api.Requests.Select(Uri.UnescapeDataString);

    public ValueTask DisposeAsync() => app.DisposeAsync();
}

/// <summary>
/// Answers after a yield, as the browser's fetch does: an in-process answer that completed at once would let
/// a component go on inside the render batch that started the request, which no host does.
/// </summary>
internal sealed class BrowserLikeHandler(HttpMessageHandler inner) : DelegatingHandler(inner)
{
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        await Task.Yield();
        return await base.SendAsync(request, cancellationToken);
    }
}
