// Stand-in for the game's servers: the PHP game API (Facade.cs), the content server that hands out
// the version lists, master files and images (content/ at the repo root), and the escape game's
// stats endpoint (StatsEndpoint.cs). One ASP.NET Core app; it takes absolute-form request targets
// too ("POST http://api.example/escapeCat/insert.php", as sent through http_proxy) and routes by path.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class GameServerApp
    {
        /// <summary>`dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080 [--content DIR] [--data DIR]`</summary>
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var app = builder.Build();
            Map(app, FindContent(builder.Configuration["content"]), builder.Configuration["data"]);
            app.Run();
        }

        /// <summary>Starts the servers in-process (url may use port 0: app.Urls then holds the bound address); dataDir keeps the users.</summary>
        public static WebApplication Start(string url, string contentRoot = null, string dataDir = null)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            Map(app, FindContent(contentRoot), dataDir);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        static void Map(WebApplication app, string content, string data)
        {
            var facade = new Facade(content, data);
            var stats = new StatsEndpoint();
            app.MapPost("/php/API/Facade.php", async (HttpRequest req) =>
                Results.Text(facade.Handle(await req.ReadFormAsync()), "application/json; charset=utf-8"));
            app.MapPost("/escapeCat/insert.php", async (HttpRequest req) => Results.Text(stats.Insert(await req.ReadFormAsync())));
            app.MapPost("/escapeCat/update.php", async (HttpRequest req) => Results.Text(stats.Update(await req.ReadFormAsync())));
            // Content server: /Download/DownloadList/<name> and /Download/DownloadFile/<path> are files under content/.
            string root = Path.GetFullPath(content) + Path.DirectorySeparatorChar;
            app.MapGet("/Download/{**path}", (string path) =>
            {
                string file = Path.GetFullPath(Path.Combine(root, path ?? ""));
                if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file)) return Results.NotFound();
                return Results.Bytes(File.ReadAllBytes(file), file.EndsWith(".png") ? "image/png" : "text/plain; charset=utf-8");
            });
        }

        /// <summary>The content folder: the given one, else "content" beside the current folder or one above it, else the repo's.</summary>
        public static string FindContent(string given = null)
        {
            if (!string.IsNullOrEmpty(given)) return Path.GetFullPath(given);
            for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "content");
                if (Directory.Exists(Path.Combine(candidate, "DownloadList"))) return candidate;
            }
            return Path.GetFullPath(Path.Combine(SourceDir(), "..", "..", "content"));
        }

        static string SourceDir([CallerFilePath] string path = "") => Path.GetDirectoryName(path);
    }
}
