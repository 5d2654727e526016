// Stand-in for the game's highscore server (http://highscore.example), which can't be had here: it
// serves uploadHighscore.php and getHighscore.php on 127.0.0.1 only, at the port given on the command
// line (8080 when none is), and keeps the scores in memory while it runs. The app reaches it through
// the standard HTTP proxy setting, so its requests arrive in proxy form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080"));
WebApplication app = builder.Build();
List<(string Name, int Score, DateTime Time)> scores = new List<(string Name, int Score, DateTime Time)>();

app.MapGet("/uploadHighscore.php", (string name, int score) =>
{
    lock (scores) scores.Add((name, score, DateTime.Now));
    return "OK";
});

app.MapGet("/getHighscore.php", () =>
{
    XElement list = new XElement("highscore");
    lock (scores)
        foreach (var (entry, rank) in scores.OrderByDescending(s => s.Score).Take(10).Select((s, i) => (s, i + 1)))
            list.Add(new XElement("score",
                new XElement("peringkat", rank),
                new XElement("nama", entry.Name),
                new XElement("waktu", entry.Time.ToString("yyyy-MM-dd HH:mm:ss")),
                new XElement("skor", entry.Score)));
    return Results.Content(list.ToString(), "text/xml");
});

app.Run();
