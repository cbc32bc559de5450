// Stand-in for the vendor's web services (ws.vendor.example): /clientapi/ and /chatmoapi/, kept in memory and
// seeded from data.json. Start it with `dotnet run --project stubs/Server --urls http://127.0.0.1:5080`,
// or in-process with Program.Start(url).
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds and starts the server on url (port 0: a free port); BaseUrl(app) tells where it listens.
        /// StopAsync/DisposeAsync ends it.
        /// </summary>
        public static WebApplication Start(string url = "http://127.0.0.1:0")
        {
            var app = Build(new[] { "--urls", url });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        /// <summary>
        /// Where a started server listens, e.g. http://127.0.0.1:41234 (no trailing slash).
        /// </summary>
        public static string BaseUrl(WebApplication app)
        {
            return app.Urls.First().TrimEnd('/');
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSingleton(ServerData.Load(Path.Combine(AppContext.BaseDirectory, "data.json")));
            builder.Services.AddSingleton(new ChatStore());
            var app = builder.Build();

            app.MapChat("/chatmoapi");

            // /clientapi/: each job's route file (ClientApi*.cs) is mapped here, e.g. clientApi.MapLogin();
            var clientApi = app.MapGroup("/clientapi");
            clientApi.MapPropertySearch(app);
            clientApi.MapHDB();
            clientApi.MapLogin();
            clientApi.MapEvent();
            clientApi.MapCaveat();
            clientApi.MapSnapAndPost();
            clientApi.MapTraining();
            clientApi.MapNotification();

            return app;
        }
    }
}
