// Stand-in for the vendor's web service (www.sync-service.example), for machines that can't reach
// it. The programs get here with no code change: http_proxy=http://127.0.0.1:PORT sends their
// requests for that host to this port, in absolute form, which Kestrel takes.
// It receives the uploads for real: it unpacks the records, stores each batch as JSON under
// <data folder>/<company>/<year>/<endpoint>.<n>.json and answers with how many it took. The
// purchase verification of activation is always refused.
// Usage: WebService <port> <data folder>
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;

string dataDir = Path.GetFullPath(args.Length > 1 ? args[1] : "web");
var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8081"));
builder.Logging.ClearProviders();
var app = builder.Build();
var gate = new object();

IResult Reply(int code, string msg, int count) =>
    Results.Json(new { msg, status = code == 200 ? "success" : "error", code = code.ToString(), record_inserted = count.ToString() }, statusCode: code);

// Each batch goes to the folder of its company and year; records without a year go under "all".
int Store(string endpoint, JsonArray records, string company, string year)
{
    lock (gate)
    {
        foreach (var group in records.GroupBy(r => ((string)r?["company_id"] ?? company ?? "none", (string)r?["year"] ?? (string)r?["Year"] ?? year ?? "all")))
        {
            string dir = Path.Combine(dataDir, group.Key.Item1, group.Key.Item2);
            Directory.CreateDirectory(dir);
            int n = Directory.GetFiles(dir, endpoint + ".*.json").Length + 1;
            File.WriteAllText(Path.Combine(dir, endpoint + "." + n + ".json"), new JsonArray(group.Select(r => r?.DeepClone()).ToArray()).ToJsonString());
        }
        return records.Count;
    }
}

async Task<JsonNode> Body(HttpRequest request)
{
    using var reader = new StreamReader(request.Body, Encoding.UTF8);
    return JsonNode.Parse(await reader.ReadToEndAsync());
}

app.MapPost("/check/public/api/v1/{endpoint}", async (string endpoint, HttpRequest request) =>
{
    if (endpoint == "paymentVerification")
        return Results.Json(new { status = "failed", msg = "پرداختی برای این کد نرم افزار ثبت نشده است", customer_purchase = "0" });
    try
    {
        var body = await Body(request);
        var records = body as JsonArray ?? new JsonArray(body.DeepClone());
        return Reply(200, "ok", Store(endpoint, records, null, null));
    }
    catch (Exception e)
    {
        return Reply(400, e.Message, 0);
    }
});

app.MapPost("/check/public/api/v3/{endpoint}/gzadd", async (string endpoint, HttpRequest request) =>
{
    try
    {
        var envelope = await Body(request);
        using var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String((string)envelope["data"])), CompressionMode.Decompress);
        using var text = new StreamReader(gzip, Encoding.UTF8);
        var records = (JsonArray)JsonNode.Parse(text.ReadToEnd());
        return Reply(200, "ok", Store(endpoint, records, (string)envelope["company_id"], (string)envelope["year"]));
    }
    catch (Exception e)
    {
        return Reply(400, e.Message, 0);
    }
});

Console.WriteLine("web service stand-in, data in " + dataDir);
app.Run();
