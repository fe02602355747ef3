// Stand-in for the ranking API server: serves servertime, and ranking from FILE.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var listener = new HttpListener();
listener.Prefixes.Add(args[0]);
listener.Start();
var days = JsonNode.Parse(File.ReadAllText(args[1]));
Console.WriteLine("RecoApiServer listening on " + args[0]);
while (true)
{
    var context = listener.GetContext();
    var query = context.Request.QueryString;
    string body = null;
    if (context.Request.Url.AbsolutePath.EndsWith("servertime"))
    {
        body = JsonSerializer.Serialize(DateTime.Now);
    }
    else
    {
        var date = query["date"];
        var rows = days[(DateTime.Today - DateTime.ParseExact(date, "yyyyMMddHHmmss", null)).Days.ToString()] as JsonArray;
        if (rows != null)
        {
            foreach (var row in rows)
            {
                row["RankingDateFrom"] = date;
            }
            body = JsonSerializer.Serialize(rows.Skip(int.Parse(query["offset"])).Take(int.Parse(query["count"])));
        }
    }
    context.Response.StatusCode = body == null ? 404 : 200;
    context.Response.Close(Encoding.UTF8.GetBytes(body ?? ""), true);
}
