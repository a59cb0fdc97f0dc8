// Stand-in for the inventory web API that RestClient posts to: users and product sizes come from
// data.json beside it, session tokens are kept in memory.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
var sessions = new ConcurrentDictionary<string, JsonNode>();
var app = WebApplication.Create(args);

app.MapPost("/user/login", (JsonObject request) =>
{
    var user = data["users"].AsArray().FirstOrDefault(u =>
        (string)u["email"] == (string)request["data"]?["Email"] && (string)u["password"] == (string)request["data"]?["Password"]);
    if (user == null)
        return Answer(null, "Wrong email or password.");
    var token = Guid.NewGuid().ToString("N");
    sessions[token] = user;
    return Answer(new JsonObject
    {
        ["SessionToken"] = token,
        ["User"] = new JsonObject { ["user_id"] = user["user_id"].DeepClone(), ["fullname"] = user["fullname"].DeepClone() },
    });
});

app.MapPost("/product/getproductsize", (JsonObject request) =>
{
    if (!sessions.ContainsKey((string)request["session_token"] ?? ""))
        return Answer(null, "Invalid session.");
    var size = data["product_sizes"].AsArray().FirstOrDefault(p =>
        (string)p["product_id"] == (string)request["data"]?["product_id"] && (string)p["size_id"] == (string)request["data"]?["size_id"]);
    return size == null ? Answer(null, "Unknown product size.") : Answer(size.DeepClone());
});

app.Run();

static JsonObject Answer(JsonNode response, string error = null) => new()
{
    ["has_error"] = error != null,
    ["errors"] = error == null ? new JsonArray() : new JsonArray(new JsonObject { ["code"] = 1, ["title"] = "Error", ["message"] = error }),
    ["response"] = response,
};
