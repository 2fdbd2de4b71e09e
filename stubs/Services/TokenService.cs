// Stands in for the school's cloud token service that CloudTokenRegistration asks for the custom sign-in token
// of the agenda, authentication and support apps: POST JSON {"key","multisede","app"} -> {"token"}.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace ServicesStandIn
{
    public static class TokenService
    {
        static readonly string[] Apps = { "agenda", "authentication", "support" };

        public static Reply Answer(string body, string serviceKey, List<User> users)
        {
            JObject request = JObject.Parse(body);
            string key = (string)request["key"];
            string multisede = (string)request["multisede"];
            string app = (string)request["app"];
            if (Array.IndexOf(Apps, app) < 0)
            {
                return Error(400, "unknown app: " + app);
            }
            if (key != serviceKey)
            {
                return Error(403, "service key refused");
            }
            // A customer without a school site (empty IDMulti) is signed in too: the app then says it has no school.
            if (!string.IsNullOrEmpty(multisede) && !users.Exists(u => u.IDMulti == multisede))
            {
                return Error(403, "unknown school: " + multisede);
            }
            byte[] random = new byte[24];
            using (var generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(random);
            }
            string token = Convert.ToBase64String(random).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return new Reply(200, "application/json; charset=utf-8", new JObject { { "token", token } }.ToString());
        }

        static Reply Error(int status, string message)
        {
            return new Reply(status, "application/json; charset=utf-8", new JObject { { "error", message } }.ToString());
        }
    }
}
