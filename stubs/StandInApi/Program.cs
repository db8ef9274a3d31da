// Plain stand-in for the portal's backend API (see StandInApi.cs): binds to 127.0.0.1, keeps its data in memory.
// dotnet run --project stubs/StandInApi -- --seed "$PWD/stubs/StandInApi/sample-seed.json" (listens on http://127.0.0.1:5080 unless --urls says otherwise)
using System.Text.Json.Nodes;
using StandInApi;

var builder = WebApplication.CreateBuilder(args);
var seedFile = builder.Configuration["seed"];
var seed = seedFile is null ? new JsonObject() : JsonNode.Parse(File.ReadAllText(seedFile))!.AsObject();
if (builder.Configuration["urls"] is null)
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}

var app = PortalApiStandIn.Build(builder, seed);
app.Run();
