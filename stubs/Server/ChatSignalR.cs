// Stand-in for the vendor's chat server: the classic ASP.NET SignalR 2.x protocol, as Microsoft.AspNet.SignalR.Client
// speaks it, for the one hub RENSAVIA.ChatHub: negotiate, connect/reconnect (server-sent events or long polling),
// poll, start, send ({H, M, A, I} in, {I} or {I, E} back) and abort; the server's calls go out as {C, M: [{H, M, A}]}.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class ChatSignalR
    {
        public const string HubName = "RENSAVIA.ChatHub";
        private static readonly TimeSpan DisconnectTimeout = TimeSpan.FromSeconds(30);
        /// <summary>
        /// A long poll ends empty after 20 seconds, where SignalR 2.x's default connection timeout
        /// is 110 seconds.
        /// </summary>
        private static readonly TimeSpan PollTimeout = TimeSpan.FromSeconds(20);
        private static readonly string[] Verbs = { "GET", "POST" };

        private readonly ConcurrentDictionary<string, Connection> _connections = new ConcurrentDictionary<string, Connection>();

        public ChatHub Hub { get; set; }

        private class Connection
        {
            public string Id;
            /// <summary>
            /// Counts batches only, unlike SignalR's message cursor: the messageId a client sends
            /// on reconnect or poll is never read, so messages drained into a lost response are not
            /// sent again.
            /// </summary>
            public long Cursor;
            public int Receiving;
            public DateTime LastSeen = DateTime.UtcNow;
            public readonly Channel<JToken> Outbox = Channel.CreateUnbounded<JToken>();
        }

        /// <summary>
        /// Calls method(args) on each of the hub connections.
        /// </summary>
        public void Call(IEnumerable<string> connectionIds, string method, params object[] args)
        {
            foreach (var id in connectionIds)
            {
                Connection connection;
                if (_connections.TryGetValue(id, out connection))
                    connection.Outbox.Writer.TryWrite(new JObject { ["H"] = HubName, ["M"] = method, ["A"] = JArray.FromObject(args) });
            }
        }

        public void Map(IEndpointRouteBuilder app, string path)
        {
            app.MapGet(path + "/negotiate", () =>
            {
                var id = Guid.NewGuid().ToString();
                DropWhenIdle(_connections[id] = new Connection { Id = id });
                // The token is the bare connection id, where SignalR 2.x hands out a protected
                // token wrapping the id and user name; a null KeepAliveTimeout means no
                // keep-alives are sent, and TryWebSockets false keeps the client off WebSockets.
                return Json(new JObject
                {
                    ["Url"] = path, ["ConnectionToken"] = id, ["ConnectionId"] = id, ["KeepAliveTimeout"] = null,
                    ["DisconnectTimeout"] = DisconnectTimeout.TotalSeconds, ["ConnectionTimeout"] = PollTimeout.TotalSeconds,
                    ["TryWebSockets"] = false, ["ProtocolVersion"] = "1.5", ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0
                });
            });
            app.MapMethods(path + "/connect", Verbs, context => Receive(context, true));
            app.MapMethods(path + "/reconnect", Verbs, context => Receive(context, false));
            app.MapMethods(path + "/poll", Verbs, context => Receive(context, false));
            app.MapMethods(path + "/start", Verbs, context => Known(context) == null ? Task.CompletedTask
                : Json(new JObject { ["Response"] = "started" }).ExecuteAsync(context));
            app.MapPost(path + "/send", async context =>
            {
                var connection = Known(context);
                if (connection == null)
                    return;
                // the client posts data={...} url-encoded, with no Content-Type
                var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                var invocation = JObject.Parse(QueryHelpers.ParseQuery(body)["data"].ToString());
                var result = new JObject { ["I"] = invocation["I"] };
                try
                {
                    if (!string.Equals((string)invocation["H"], HubName, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidOperationException("'" + (string)invocation["H"] + "' Hub could not be resolved.");
                    // No R member is ever added to the result, so a hub method's return value does
                    // not reach the client as it would under SignalR.
                    Hub.Invoke(connection.Id, (string)invocation["M"], invocation["A"] as JArray);
                }
                catch (Exception ex)
                {
                    // The exception's own message goes back, which SignalR does only with detailed
                    // errors turned on; otherwise it sends a generic message.
                    result["E"] = ex.Message;
                }
                await Json(result).ExecuteAsync(context);
            });
            app.MapMethods(path + "/abort", Verbs, context =>
            {
                var connection = Known(context);
                if (connection != null)
                    Drop(connection);
                return Task.CompletedTask;
            });
        }

        private Connection Known(HttpContext context)
        {
            Connection connection;
            if (_connections.TryGetValue(context.Request.Query["connectionToken"].ToString(), out connection))
                return connection;
            context.Response.StatusCode = StatusCodes.Status400BadRequest;
            return null;
        }

        private void Drop(Connection connection)
        {
            Connection removed;
            if (_connections.TryRemove(connection.Id, out removed))
            {
                connection.Outbox.Writer.TryComplete();
                Hub.Disconnected(connection.Id);
            }
        }

        /// <summary>
        /// The receiving side of a connection: an event stream kept open, or one long poll.
        /// </summary>
        private async Task Receive(HttpContext context, bool connect)
        {
            var connection = Known(context);
            if (connection == null)
                return;
            Interlocked.Increment(ref connection.Receiving);
            try
            {
                if (context.Request.Query["transport"] == "serverSentEvents")
                    await EventStream(context, connection, connect);
                else
                    await Poll(context, connection, connect);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                connection.LastSeen = DateTime.UtcNow;
                Interlocked.Decrement(ref connection.Receiving);
                DropWhenIdle(connection);
            }
        }

        /// <summary>
        /// A connection that has had no receive request for DisconnectTimeout is gone.
        /// </summary>
        private void DropWhenIdle(Connection connection)
        {
            _ = Task.Delay(DisconnectTimeout).ContinueWith(t =>
            {
                if (connection.Receiving == 0 && DateTime.UtcNow - connection.LastSeen >= DisconnectTimeout)
                    Drop(connection);
            });
        }

        private async Task EventStream(HttpContext context, Connection connection, bool connect)
        {
            var aborted = context.RequestAborted;
            context.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();
            context.Response.ContentType = "text/event-stream";
            await context.Response.WriteAsync("data: initialized\n\n", aborted);
            if (connect)
                await context.Response.WriteAsync("data: " + Batch(connection, new JArray(), true).ToString(Formatting.None) + "\n\n", aborted);
            await context.Response.Body.FlushAsync(aborted);
            while (await connection.Outbox.Reader.WaitToReadAsync(aborted))
            {
                await context.Response.WriteAsync("data: " + Batch(connection, Drain(connection), false).ToString(Formatting.None) + "\n\n", aborted);
                await context.Response.Body.FlushAsync(aborted);
            }
        }

        private async Task Poll(HttpContext context, Connection connection, bool connect)
        {
            var messages = new JArray();
            if (!connect)
            {
                using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted))
                {
                    timeout.CancelAfter(PollTimeout);
                    try
                    {
                        if (await connection.Outbox.Reader.WaitToReadAsync(timeout.Token))
                            messages = Drain(connection);
                    }
                    catch (OperationCanceledException) when (!context.RequestAborted.IsCancellationRequested)
                    {
                    }
                }
            }
            await Json(Batch(connection, messages, connect)).ExecuteAsync(context);
        }

        private static JArray Drain(Connection connection)
        {
            var messages = new JArray();
            JToken message;
            while (connection.Outbox.Reader.TryRead(out message))
                messages.Add(message);
            return messages;
        }

        private static JObject Batch(Connection connection, JArray messages, bool initialized)
        {
            var batch = new JObject { ["C"] = Interlocked.Increment(ref connection.Cursor).ToString(CultureInfo.InvariantCulture), ["M"] = messages };
            if (initialized)
                batch["S"] = 1;
            return batch;
        }

        private static IResult Json(JToken value)
        {
            return Results.Content(value.ToString(Formatting.None), "application/json");
        }
    }
}
