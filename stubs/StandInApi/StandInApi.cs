// Plain stand-in for the portal's backend API, which is not to be had here and is not rebuilt.
// Generic by route, data in memory, seeded from a JSON object whose keys are paths:
//   { "/v1/dashboard/summary": { ... }, "/v1/Resellers": [ { "id": "...", ... } ],
//     "claims": { "role": "csp", "Permissions": ["User.Create"], "nameid": "...", ... },
//     "errors": { "POST /v1/csp/users": { "statusCode": 400, "type": "...", "correlationId": "..." } } }
// An error with a "body" string answers that text as HTML instead, as a gateway in front of the API does.
// GET returns what is stored at the path, or the item of the parent list whose id is the last segment; a list is
// returned as a PagedCollection when pageNumber and pageSize are asked (from the X-ContinuationToken offset when
// that header is sent); a stored string is answered as plain text, as the API answers its URLs and slugs.
// HEAD answers 200 when something non-empty is stored. POST adds to the list at the path (or stores), PUT replaces,
// PATCH merges, DELETE removes. An unknown path answers 404 with an error body.
// GET /v1/users/claimsToken answers a JWT it signs itself from the seeded claims.
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;

namespace StandInApi;

public class PortalApiStandIn
{
    private const string ContinuationTokenHeaderName = "X-ContinuationToken";
    private readonly Dictionary<string, JsonNode?> store = new(StringComparer.OrdinalIgnoreCase);
    private readonly JsonObject claims;
    private readonly JsonObject errors;
    private readonly SymmetricSecurityKey signingKey = new(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray());

    /// <summary>Every request received, as "METHOD /path?query".</summary>
    public List<string> Requests { get; } = new();

    public PortalApiStandIn(JsonObject seed)
    {
        claims = seed["claims"]?.AsObject() ?? new JsonObject();
        errors = seed["errors"]?.AsObject() ?? new JsonObject();
        foreach (var (key, value) in seed)
        {
            if (key.StartsWith('/'))
            {
                store[Normalize(key)] = value?.DeepClone();
            }
        }
    }

    /// <summary>What is stored at a path now (an item of a list by its id too), or null.</summary>
    public JsonNode? Get(string path)
    {
        lock (store)
        {
            return Find(Normalize(path), out _, out _, out _)?.DeepClone();
        }
    }

    public static WebApplication Build(WebApplicationBuilder builder, JsonObject seed)
    {
        var standIn = new PortalApiStandIn(seed);
        builder.Services.AddSingleton(standIn);
        builder.Services.AddCors();
        var app = builder.Build();
        app.UseCors(cors => cors.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod().WithExposedHeaders(ContinuationTokenHeaderName));
        app.Map("/{**path}", (Delegate)standIn.Handle);
        return app;
    }

    private async Task<IResult> Handle(HttpContext context)
    {
        var request = context.Request;
        var path = Normalize(request.Path.Value ?? "/");
        lock (Requests)
        {
            Requests.Add($"{request.Method} {request.Path}{request.QueryString}");
        }

        if (errors[$"{request.Method} {path}"] is JsonObject error)
        {
            var statusCode = error["statusCode"]?.GetValue<int>() ?? 400;
            return error["body"] is JsonValue text
                ? Results.Text(text.ToString(), "text/html", statusCode: statusCode)
                : Results.Json(error, statusCode: statusCode);
        }

        if (HttpMethods.IsGet(request.Method) && path.Equals("/v1/users/claimsToken", StringComparison.OrdinalIgnoreCase))
        {
            return Results.Text(CreateClaimsToken());
        }

        JsonNode? body = null;
        if (request.ContentLength > 0 || request.Headers.TransferEncoding.Count > 0)
        {
            if (request.HasJsonContentType())
            {
                body = await JsonNode.ParseAsync(request.Body);
            }
            else
            {
                using var reader = new StreamReader(request.Body);
                body = JsonValue.Create(await reader.ReadToEndAsync());
            }
        }

        lock (store)
        {
            var stored = Find(path, out var found, out var parentList, out var item);
            switch (request.Method)
            {
                case "GET":
                    if (!found)
                    {
                        return NotFound(path);
                    }
                    var answer = Page(stored, request);
                    return answer is JsonValue stringValue && stringValue.TryGetValue(out string? text)
                        ? Results.Text(text)
                        : Results.Content(answer?.ToJsonString() ?? "null", "application/json");
                case "HEAD":
                    return stored is null || stored is JsonArray { Count: 0 } ? Results.NotFound() : Results.Ok();
                case "POST":
                    if (stored is JsonArray list)
                    {
                        list.Add(WithId(body));
                    }
                    else if (!found)
                    {
                        store[path] = new JsonArray(WithId(body));
                    }
                    else
                    {
                        Replace(path, parentList, item, body);
                    }
                    return body is null ? Results.Ok() : Results.Json(body);
                case "PUT":
                    Replace(path, parentList, item, body);
                    return Results.Ok();
                case "PATCH":
                    if (stored is JsonObject target && body is JsonObject changes)
                    {
                        foreach (var (key, value) in changes)
                        {
                            target[key] = value?.DeepClone();
                        }
                    }
                    else
                    {
                        Replace(path, parentList, item, body);
                    }
                    return Results.Ok();
                case "DELETE":
                    if (!found)
                    {
                        return NotFound(path);
                    }
                    if (parentList is not null)
                    {
                        parentList.Remove(item);
                    }
                    else
                    {
                        store.Remove(path);
                    }
                    return Results.NoContent();
                default:
                    return Results.StatusCode(StatusCodes.Status405MethodNotAllowed);
            }
        }
    }

    private JsonNode? Find(string path, out bool found, out JsonArray? parentList, out JsonNode? item)
    {
        parentList = null;
        item = null;
        found = store.TryGetValue(path, out var stored);
        if (found)
        {
            return stored;
        }

        var slash = path.LastIndexOf('/');
        if (slash > 0 && store.TryGetValue(path[..slash], out var parent) && parent is JsonArray list)
        {
            var id = path[(slash + 1)..];
            item = list.FirstOrDefault(x => x is JsonObject o && o.Any(p => p.Key.Equals("id", StringComparison.OrdinalIgnoreCase)
                                                                        && string.Equals(p.Value?.ToString(), id, StringComparison.OrdinalIgnoreCase)));
            parentList = item is null ? null : list;
            found = item is not null;
        }
        return item;
    }

    private void Replace(string path, JsonArray? parentList, JsonNode? item, JsonNode? body)
    {
        if (parentList is not null)
        {
            parentList[parentList.IndexOf(item)] = body;
        }
        else
        {
            store[path] = body;
        }
    }

    private static JsonNode? Page(JsonNode? stored, HttpRequest request)
    {
        if (stored is not JsonArray list
            || !int.TryParse(request.Query["pageNumber"], out var pageNumber)
            || !int.TryParse(request.Query["pageSize"], out var pageSize) || pageSize <= 0)
        {
            return stored;
        }

        var hasToken = request.Headers.TryGetValue(ContinuationTokenHeaderName, out var token);
        var offset = hasToken ? int.Parse(token!) : (pageNumber - 1) * pageSize;
        var totalPages = (list.Count + pageSize - 1) / pageSize;
        return new JsonObject
        {
            ["items"] = new JsonArray(list.Skip(offset).Take(pageSize).Select(x => x?.DeepClone()).ToArray()),
            ["totalCount"] = list.Count,
            ["totalPages"] = totalPages,
            ["hasNextPage"] = offset + pageSize < list.Count,
            ["continuationToken"] = hasToken && offset + pageSize < list.Count ? (offset + pageSize).ToString() : null
        };
    }

    private static JsonNode? WithId(JsonNode? body)
    {
        if (body is JsonObject o && !o.Any(p => p.Key.Equals("id", StringComparison.OrdinalIgnoreCase)))
        {
            o["id"] = Guid.NewGuid().ToString();
        }
        return body;
    }

    private static IResult NotFound(string path) => Results.Json(new JsonObject
    {
        ["statusCode"] = 404,
        ["type"] = "EntityNotFoundException",
        ["description"] = $"Nothing is stored at {path}",
        ["correlationId"] = Guid.NewGuid().ToString()
    }, statusCode: StatusCodes.Status404NotFound);

    private string CreateClaimsToken()
    {
        var tokenClaims = new List<Claim>();
        foreach (var (type, value) in claims)
        {
            var values = value is JsonArray array ? array.Select(x => x!.ToString()) : new[] { value!.ToString() };
            tokenClaims.AddRange(values.Select(v => new Claim(type, v)));
        }

        var token = new JwtSecurityToken(
            issuer: "portal-api-stand-in",
            claims: tokenClaims,
            expires: DateTime.UtcNow.AddHours(1),
            signingCredentials: new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256));
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    private static string Normalize(string path) => "/" + path.Trim('/');
}
