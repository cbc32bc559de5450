using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace RENSAVIA.Tests.App
{
    /// <summary>
    /// The stub server on a free loopback port, and the app started on the stand-in device (stubs/Device) as its own
    /// process, pointed at that server by RENSAVIA_HOST, as a user runs it.
    /// </summary>
    public class AppFixture : IDisposable
    {
        /// <summary>
        /// With IClassFixture, xUnit makes one fixture per test class, so the tests of a class
        /// share this server and every row they add to its tables. Port 0 takes a free port, so
        /// test classes running at once don't clash.
        /// </summary>
        public WebApplication Server { get; } = global::Server.Program.Start();

        /// <summary>
        /// It has no trailing slash and is handed to the app as RENSAVIA_HOST.
        /// </summary>
        public string Host => global::Server.Program.BaseUrl(Server);

        /// <summary>A new, empty data folder for the app (its preferences and SQLite file).</summary>
        public string NewPhone()
        {
            // A new GUID each time, so no run sees another's saved login or database.
            var dir = Path.Combine(Path.GetTempPath(), "rensavia-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The commands that log in as a data.json user (its password from the server's users) through the drawer's
        /// Login, as a user does from Home, followed by the commands given: app.Run(phone, app.LogIn("agent1", "screen")).
        /// The login is saved on the phone, so a later Run on the same phone starts logged in.
        /// </summary>
        public string[] LogIn(string userName, params string[] then)
        {
            // First throws if data.json has no such user. The password comes from the server's own
            // rows, so changes to data.json are followed.
            var user = Server.Services.GetRequiredService<global::Server.ServerData>().Table<global::Server.ClientApiLogin.LoginUser>("users")
                .First(u => u.UserName == userName);
            // The first two commands open the login dialog. QuestionTests drops exactly two of
            // them to fill a dialog opened another way, so keep them two.
            return new[] { "tap btnLogout", "wait", "type txtUserName " + userName, "type txtPassword " + user.Password, "tap btnLogin", "wait" }
                .Concat(then).ToArray();
        }

        /// <summary>Starts the app on the phone whose data folder is given, types the commands, quits, and answers all it printed.</summary>
        public string Run(string phone, params string[] commands)
        {
            // Trimmed so that bin.Name and bin.Parent.Name are the output's last two folders,
            // reused below to find Device.dll built alike.
            var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var root = bin;
            // Walks up to the solution folder. Without RENSAVIA.sln above, root becomes null and
            // this throws.
            while (!File.Exists(Path.Combine(root.FullName, "RENSAVIA.sln")))
            {
                root = root.Parent;
            }
            // Expects Device to have been built with the same configuration and target as these
            // tests.
            var device = Path.Combine(root.FullName, "stubs", "Device", "bin", bin.Parent.Name, bin.Name, "Device.dll");
            var start = new ProcessStartInfo("dotnet", "\"" + device + "\" --data \"" + phone + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment["RENSAVIA_HOST"] = Host;
            using (var process = Process.Start(start))
            {
                // Standard error is drained at the same time as standard output. Reading them one
                // after the other can hang once the unread pipe fills.
                var error = process.StandardError.ReadToEndAsync();
                // Every run starts with a wait ahead of the given commands.
                process.StandardInput.WriteLine("wait");
                foreach (var command in commands)
                {
                    process.StandardInput.WriteLine(command);
                }
                // quit ends the app. Without it standard output stays open and ReadToEnd never
                // returns.
                process.StandardInput.WriteLine("quit");
                var output = process.StandardOutput.ReadToEnd();
                // Two minutes at most. Kill(true) also ends the processes the app started.
                if (!process.WaitForExit(120000))
                {
                    process.Kill(true);
                }
                // Both streams are joined, so asserts such as DoesNotContain("app error") see
                // whatever either stream printed.
                return output + error.Result;
            }
        }

        public void Dispose()
        {
            // Stops the stub server once the class's tests are done.
            Server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
