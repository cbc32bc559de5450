// Stand-in for the vendor's client API, notifications (job 10): PushNotifyGetAllMessage and PushNotifyInsertUpdateMessage,
// as PropertySearchService sends them (GET pushnotify/selectAll?... and GET pushnotify/inserupdate/{id}?...). The messages
// are the data.json section "pushMessages", with those the server is given later (added to the same table).
using System;
using System.Globalization;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiNotification
    {
        /// <summary>A row of data.json "pushMessages": the message as the service answers it, and whom it is for.</summary>
        public class PushMessage : PushNotifySelectResponse
        {
            public string UserNameReceived { get; set; }
            public string AgencyName { get; set; }
        }

        public static void MapNotification(this RouteGroupBuilder api)
        {
            // the user's messages of the agency (app), newest first; from dateStart on when given, a page when page and size are
            api.MapGet("pushnotify/selectAll", (HttpRequest request, ServerData data) =>
            {
                var q = request.Query;
                DateTime from;
                var hasFrom = DateTime.TryParseExact(q["dateStart"], "dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out from);
                int page, size;
                int.TryParse(q["page"], out page);
                int.TryParse(q["size"], out size);
                var found = data.Rows<PushMessage>("pushMessages", m => Same(m.UserNameReceived, q["userNameReceived"])
                        && (string.IsNullOrEmpty(q["agencyName"]) || Same(m.AgencyName, q["agencyName"]))
                        && (!hasFrom || m.RequestTime >= from))
                    .OrderByDescending(m => m.RequestTime).ToList();
                return Json((size > 0 ? Page(found, page, size) : found).Select(m => new PushNotifySelectResponse { Id = m.Id, MessageText = m.MessageText,
                    RequestTime = m.RequestTime, DisplayNameReceived = m.DisplayNameReceived, IsSend = m.IsSend }).ToArray());
            });

            // notifyStatus Read: the user has read the message
            api.MapGet("pushnotify/inserupdate/{idMsg}", (decimal idMsg, HttpRequest request, ServerData data) =>
            {
                var messages = data.Table<PushMessage>("pushMessages");
                lock (messages)
                {
                    var message = messages.FirstOrDefault(m => m.Id == idMsg && Same(m.UserNameReceived, request.Query["userNameReceived"]));
                    if (message == null || request.Query["notifyStatus"] != NotifyRequestEnum.Read.ToString())
                        return Json(false);
                    message.IsSend = true;
                }
                return Json(true);
            });
        }
    }
}
