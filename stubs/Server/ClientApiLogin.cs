// Stand-in for the vendor's client API, login (job 2): UserLogin, as PropertySearchService.UserLogin sends it (a POST of the
// DTO to json/reply/UserLogin). The users and their passwords are the data.json section "users".
using System;
using System.IO;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiLogin
    {
        /// <summary>A row of data.json "users": the user as the service answers it, and the password.</summary>
        public class LoginUser : UserResponse
        {
            public string Password { get; set; }

            /// <summary>The agent's picture (a PNG, base64), answered at image/agent/{CeaNo or UserId}.</summary>
            public string Avatar { get; set; }
        }

        public static void MapLogin(this RouteGroupBuilder api)
        {
            // a wrong user name or password is answered with no user (204, no body), which the app reads as a failed login
            api.MapPost("json/reply/UserLogin", async (HttpRequest request, ServerData data) =>
            {
                var login = JsonConvert.DeserializeObject<UserLogin>(await new StreamReader(request.Body).ReadToEndAsync()) ?? new UserLogin();
                var users = data.Table<LoginUser>("users");
                UserResponse answer = null;
                lock (users)
                {
                    var user = users.FirstOrDefault(u => string.Equals(u.UserName, login.Username, StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrEmpty(u.Password) && u.Password == login.Password);
                    if (user != null)
                    {
                        // the device the user logs in from becomes the user's device
                        user.UserDeviceID = login.UserDeviceID;
                        user.OSType = login.OSType;
                        user.AccessToken = Guid.NewGuid().ToString("N");
                        answer = JsonConvert.DeserializeObject<UserResponse>(JsonConvert.SerializeObject(user));
                    }
                }
                return Json(answer);
            });

            // the agent's picture (Commons.GetUrlAvata, GetUrlAvataFindAgent), by CEA no. or user id, the size after it left out
            Delegate avatar = (string id, ServerData data) =>
            {
                var user = data.Rows<LoginUser>("users", u => !string.IsNullOrEmpty(u.Avatar) && (Same(u.CeaNo, id) || Same(u.UserId, id))).FirstOrDefault();
                return user == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String(user.Avatar), "image/png");
            };
            api.MapGet("image/agent/{id}/{**size}", avatar);
            api.MapGet("image/listing/agent/{id}/{**size}", avatar);
        }
    }
}
