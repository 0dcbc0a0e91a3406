// Stand-in for the game's server: builds and starts the web app, maps every route of the client's
// APICall.cs and does what all calls share (x-version, bearer token, encrypted bodies).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using AssemblyCSharp;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    /// <summary>Starts the game's server stand-in; tests run it in their own process.</summary>
    public static class GameServerApp
    {
        /// <summary>The server's clock (UTC). A test may replace it to move time.</summary>
        public static Func<DateTime> Now = () => DateTime.UtcNow;

        private static readonly ConcurrentDictionary<string, bool> paidPurchases = new ConcurrentDictionary<string, bool>();

        private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Marks a store purchase token as paid, so one shop/buy or send-coin/iap with it is accepted.</summary>
        public static void MarkPurchasePaid(string purchaseToken)
        {
            paidPurchases[purchaseToken] = true;
        }

        /// <summary>Uses up a paid purchase token; false when it was never marked paid or is used already.</summary>
        internal static bool TakePaidPurchase(string purchaseToken)
        {
            return purchaseToken != null && paidPurchases.TryRemove(purchaseToken, out _);
        }

        /// <summary>
        /// Starts the server on url (host 127.0.0.1 only, port 0 picks a free one; app.Urls gives
        /// the address) and returns once it listens. minVersion overrides the oldest accepted
        /// x-version, else the GAME_SERVER_MIN_VERSION environment variable, else the seed file.
        /// </summary>
        public static WebApplication Start(string url, string minVersion = null)
        {
            if (new Uri(url).Host != "127.0.0.1")
            {
                throw new ArgumentException("The game server binds to 127.0.0.1 only: " + url, nameof(url));
            }

            Seed seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(SeedPath()), json);
            if (string.IsNullOrEmpty(minVersion))
            {
                minVersion = Environment.GetEnvironmentVariable("GAME_SERVER_MIN_VERSION");
            }
            if (string.IsNullOrEmpty(minVersion))
            {
                minVersion = string.IsNullOrEmpty(seed.min_version) ? "1.0.0" : seed.min_version;
            }

            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            WebApplication app = builder.Build();

            GameState state = new GameState(seed);
            Map(app, state, minVersion, "POST", "api/register", false, state.Register);
            Map(app, state, minVersion, "POST", "api/login", false, state.Login);
            Map(app, state, minVersion, "POST", "api/login-facebook", false, state.LoginFacebook);
            Map(app, state, minVersion, "POST", "api/login-twitter", false, state.LoginTwitter);
            Map(app, state, minVersion, "POST", "api/login-google", false, state.LoginGoogle);
            Map(app, state, minVersion, "POST", "api/forgot-password", false, state.ForgotPassword);
            Map(app, state, minVersion, "POST", "api/reset-password", false, state.ResetPassword);
            Map(app, state, minVersion, "POST", "api/user/language", true, state.UpdateLanguage);
            Map(app, state, minVersion, "POST", "api/user/change-password", true, state.ChangePassword);
            Map(app, state, minVersion, "POST", "api/user/change-country", true, state.ChangeCountry);
            Map(app, state, minVersion, "POST", "api/user/info", true, state.UpdateUserInfo);
            Map(app, state, minVersion, "GET", "api/user/free-coin", true, state.FreeCoin);
            Map(app, state, minVersion, "POST", "api/user/use-coupon", true, state.UseCoupon);
            Map(app, state, minVersion, "POST", "api/confirm-email", true, state.ConfirmEmail);
            Map(app, state, minVersion, "GET", "api/send-activated-code", true, state.SendActivationCode);
            Map(app, state, minVersion, "POST", "api/activate", true, state.Activate);
            Map(app, state, minVersion, "GET", "api/country", true, state.Countries);
            Map(app, state, minVersion, "GET", "api/category", true, state.Categories);
            Map(app, state, minVersion, "GET", "api/product-by-country", true, state.ProductsByCountry);
            Map(app, state, minVersion, "GET", "api/product-by-category", true, state.ProductsByCategory);
            Map(app, state, minVersion, "GET", "api/shop", true, state.Shop);
            Map(app, state, minVersion, "POST", "api/shop/buy", true, state.Buy);
            Map(app, state, minVersion, "POST", "api/send-coin/iap", true, state.SendCoinIap);
            Map(app, state, minVersion, "POST", "api/send-coin/ads", true, state.SendCoinAds);
            Map(app, state, minVersion, "GET", "api/watch-ads", true, state.WatchAds);
            Map(app, state, minVersion, "GET", "api/share-facebook", true, state.ShareFacebook);
            Map(app, state, minVersion, "GET", "api/share-invite-facebook", true, state.ShareFacebook);
            Map(app, state, minVersion, "GET", "api/share-instagram", true, state.ShareInstagram);
            Map(app, state, minVersion, "GET", "api/share-snapchat", true, state.ShareSnapchat);
            Map(app, state, minVersion, "GET", "api/share-whatapps", true, state.ShareWhatapps);
            Map(app, state, minVersion, "POST", "api/invite-friends", true, state.InviteFriends);
            Map(app, state, minVersion, "POST", "api/request-friends", true, state.RequestFriends);
            Map(app, state, minVersion, "GET", "api/game/start", true, state.StartGame);
            Map(app, state, minVersion, "GET", "api/game/end", true, state.EndGame);
            Map(app, state, minVersion, "GET", "api/game/winners", true, state.Winners);
            Map(app, state, minVersion, "POST", "api/game/shipping-detail", true, state.ShippingDetail);
            Map(app, state, minVersion, "GET", "api/notifications", true, state.Notifications);
            Map(app, state, minVersion, "GET", "api/notifications/clear", true, state.ClearNotifications);
            Map(app, state, minVersion, "GET", "api/notifications/delete", true, state.DeleteNotification);

            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        /// <summary>seed.json beside the program, or beside this assembly when a test hosts it.</summary>
        private static string SeedPath()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "seed.json");
            if (!File.Exists(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(GameServerApp).Assembly.Location), "seed.json");
            }
            return path;
        }

        /// <summary>One route: checks the version and the token, runs the rule and answers encrypted JSON.</summary>
        private static void Map(WebApplication app, GameState state, string minVersion, string verb, string path, bool needsToken, Func<Call, Reply> rule)
        {
            RequestDelegate answer = async context =>
            {
                string body = null;
                if (verb == "POST")
                {
                    using (StreamReader reader = new StreamReader(context.Request.Body))
                    {
                        body = await reader.ReadToEndAsync();
                    }
                }
                string answerJson = Answer(context.Request, body, state, minVersion, needsToken, rule);
                context.Response.ContentType = "text/plain; charset=utf-8";
                await context.Response.WriteAsync(Encryptor.Encrypt(answerJson));
            };
            app.MapMethods("/" + path, new[] { verb }, answer);
        }

        /// <summary>The answer's JSON, written while the state is locked since it may show live account data.</summary>
        private static string Answer(HttpRequest request, string body, GameState state, string minVersion, bool needsToken, Func<Call, Reply> rule)
        {
            if (CompareVersions(request.Headers["x-version"].ToString(), minVersion) < 0)
            {
                Reply outdated = new Reply { status = 3, message = "Please update the game to version " + minVersion + " or later." };
                return JsonSerializer.Serialize(outdated, json);
            }

            Call call = new Call { Query = request.Query, Body = ReadBody(body) };
            string authorization = request.Headers["Authorization"].ToString();
            if (authorization.StartsWith("Bearer ", StringComparison.Ordinal))
            {
                call.Token = authorization.Substring("Bearer ".Length).Trim();
            }

            lock (state)
            {
                call.User = state.FindByToken(call.Token);
                Reply reply = needsToken && call.User == null
                    ? new Reply { status = 2, message = "Unknown or missing token." }
                    : rule(call);
                return JsonSerializer.Serialize(reply, json);
            }
        }

        /// <summary>The decrypted request object; an empty one when the body is missing or unreadable.</summary>
        private static JsonObject ReadBody(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
            {
                return new JsonObject();
            }
            try
            {
                return JsonNode.Parse(Encryptor.Decrypt(body.Trim())) as JsonObject ?? new JsonObject();
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is System.Security.Cryptography.CryptographicException)
            {
                return new JsonObject();
            }
        }

        /// <summary>Compares dotted version numbers part by part; a missing part counts as 0.</summary>
        internal static int CompareVersions(string a, string b)
        {
            string[] left = (a ?? "").Split('.');
            string[] right = (b ?? "").Split('.');
            for (int i = 0; i < Math.Max(left.Length, right.Length); i++)
            {
                int x = i < left.Length && int.TryParse(left[i], out int l) ? l : 0;
                int y = i < right.Length && int.TryParse(right[i], out int r) ? r : 0;
                if (x != y)
                {
                    return x.CompareTo(y);
                }
            }
            return 0;
        }
    }

    /// <summary>What a rule gets of a request: its body fields, its query and the signed-in user.</summary>
    internal sealed class Call
    {
        public JsonObject Body;
        public IQueryCollection Query;
        public string Token;
        public Account User;

        /// <summary>A string field of the body, trimmed; "" when absent.</summary>
        public string Text(string name)
        {
            return Body[name] is JsonValue value && value.TryGetValue(out string text) ? text.Trim() : "";
        }

        /// <summary>An int field of the body; 0 when absent.</summary>
        public int Number(string name)
        {
            return Body[name] is JsonValue value && value.TryGetValue(out int number) ? number : 0;
        }

        /// <summary>An int of the query string, or fallback when absent or not a number.</summary>
        public int QueryNumber(string name, int fallback)
        {
            return int.TryParse(Query[name].ToString(), out int number) ? number : fallback;
        }
    }
}
