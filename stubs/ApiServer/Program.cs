// Stand-in for the two web APIs that the app reads and that can't be reached here: the Sigfox
// API v2 (GET /v2/devices/{id}/messages?limit=&offset=, Basic authorization) and the message list
// (GET /api/v2/nodes/{id}/messages?count=&offset=). Both serve a device's messages, newest first,
// from a JSON file named when it starts: an array of messages as the app reads them, such as
// {"device":{"id":"36E3A2"},"time":1600000000000,"data":"015A3C01F40FA02450010203"}.
using System.Text.Json.Nodes;

public static class ApiServer
{
    // dotnet run --project stubs/ApiServer -- MESSAGES.json [URL]
    public static void Main(string[] args) =>
        Start(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:5080").WaitForShutdown();

    public static WebApplication Start(string messagesFile, string url)
    {
        var app = WebApplication.Create();
        app.Urls.Add(url);
        app.MapGet("/v2/devices/{id}/messages", (HttpRequest request, string id, int? limit, int? offset) =>
            request.Headers.Authorization.ToString().StartsWith("Basic ")
                ? Messages(request, messagesFile, id, "limit", limit, offset)
                : Results.Unauthorized());
        app.MapGet("/api/v2/nodes/{id}/messages", (HttpRequest request, string id, int? count, int? offset) =>
            Messages(request, messagesFile, id, "count", count, offset));
        app.Start();
        return app;
    }

    // One page of the device's messages; paging.next points at the next page where more remain.
    static IResult Messages(HttpRequest request, string messagesFile, string id, string sizeName, int? size, int? offset)
    {
        var messages = JsonNode.Parse(File.ReadAllText(messagesFile)).AsArray()
            .Where(message => (string)message["device"]["id"] == id)
            .OrderByDescending(message => (long)message["time"])
            .ToList();
        int take = size ?? 100, skip = offset ?? 0;
        var paging = new JsonObject();
        if (skip + take < messages.Count)
        {
            paging["next"] = $"{request.Scheme}://{request.Host}{request.Path}?{sizeName}={take}&offset={skip + take}";
        }
        var page = new JsonObject
        {
            ["data"] = new JsonArray(messages.Skip(skip).Take(take).Select(message => message.DeepClone()).ToArray()),
            ["paging"] = paging,
        };
        return Results.Content(page.ToJsonString(), "application/json");
    }
}
