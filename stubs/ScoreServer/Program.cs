// Stand-in for the game's leaderboard web service (the real one is gone).
// WebManager / TestWeb request <base>/select and <base>/insert?name=N&score=S,
// where <base> is SCORE_SERVER_URL, e.g. http://127.0.0.1:8080/json.
// Any path whose last segment is select, select.php, insert or insert.php is served,
// so the base path does not matter. Scores are kept in memory only.
//
//   GET .../select                 -> [{"id":1,"name":"N","score":S}, ...]  five best, best first
//   GET .../insert?name=N&score=S  -> {"id":1,"name":"N","score":S}        the stored entry
//
// Usage: dotnet run --project stubs/ScoreServer -- [port]   (or SCORE_SERVER_PORT; default 8080)

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

class Entry
{
    public int id { get; set; }
    public string name { get; set; }
    public int score { get; set; }
}

static class Program
{
    static readonly List<Entry> scores = new List<Entry>();

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORE_SERVER_PORT") ?? "8080";

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        Console.WriteLine("Score server stand-in on http://127.0.0.1:" + port + "/<any base>/select and /insert");

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            int status = 200;
            string body;
            try
            {
                body = Handle(context.Request.RawUrl, ref status);
            }
            catch (Exception e)
            {
                status = 500;
                body = "error: " + e.Message;
            }
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + " -> " + status);

            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string Handle(string rawUrl, ref int status)
    {
        string path = rawUrl;
        string query = "";
        int q = rawUrl.IndexOf('?');
        if (q >= 0)
        {
            path = rawUrl.Substring(0, q);
            query = rawUrl.Substring(q + 1);
        }
        string command = path.TrimEnd('/');
        command = command.Substring(command.LastIndexOf('/') + 1);
        if (command.EndsWith(".php"))
            command = command.Substring(0, command.Length - 4);

        if (command == "select")
        {
            var best = scores.OrderByDescending(e => e.score).ThenBy(e => e.id).Take(5).ToList();
            return JsonSerializer.Serialize(best);
        }

        if (command == "insert")
        {
            Dictionary<string, string> parameters = ParseQuery(query);
            string name;
            string scoreText;
            int score;
            parameters.TryGetValue("name", out name);
            parameters.TryGetValue("score", out scoreText);
            if (!int.TryParse(scoreText, out score))
            {
                status = 400;
                return "insert needs score=<integer>";
            }
            var entry = new Entry { id = scores.Count + 1, name = name ?? "", score = score };
            scores.Add(entry);
            return JsonSerializer.Serialize(entry);
        }

        status = 404;
        return "only .../select and .../insert?name=N&score=S";
    }

    // name=%E5%BC%A0+%E4%B8%89 -> "张 三": percent-escapes are UTF-8 bytes, '+' is a space.
    static Dictionary<string, string> ParseQuery(string query)
    {
        var result = new Dictionary<string, string>();
        foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(0, eq) : pair);
            string value = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(eq + 1) : "");
            result[key] = value;
        }
        return result;
    }
}
