// Stand-in for the game's server: its state in memory, seeded from seed.json, and the rule of every
// call. Callers hold the lock on this object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

namespace GameServer
{
    /// <summary>Accounts, winners and the seed data, with one method a route.</summary>
    internal sealed class GameState
    {
        private const int WrongLogin = 4001;
        private const int EmailTaken = 4002;
        private const int MissingField = 4003;
        private const int NotPaid = 4004;
        private const int UnknownCoupon = 4005;
        private const int ShareLimit = 4006;
        private const int WrongActivationCode = 4007;
        private const int WrongPassword = 4008;
        private const int NotFound = 4009;
        private const int BadSocialToken = 4011;

        private static readonly Dictionary<int, string> errorTexts = new Dictionary<int, string>
        {
            { WrongLogin, "Wrong email or password." },
            { EmailTaken, "This email is already registered." },
            { MissingField, "Please fill in every field." },
            { NotPaid, "The purchase was not paid." },
            { UnknownCoupon, "Unknown coupon code." },
            { ShareLimit, "You have reached today's share limit." },
            { WrongActivationCode, "Wrong activation code." },
            { WrongPassword, "The current password is wrong." },
            { NotFound, "Not found." },
            { BadSocialToken, "Invalid social sign-in token." },
        };

        private readonly Seed seed;
        private readonly List<Account> accounts = new List<Account>();
        private readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        /// <summary>Newest last.</summary>
        private readonly List<UserWinner> winners = new List<UserWinner>();
        private int nextNotificationId = 1;

        public GameState(Seed seed)
        {
            this.seed = seed;
        }

        public Account FindByToken(string token)
        {
            return token != null && tokens.TryGetValue(token, out Account account) ? account : null;
        }

        // ----- accounts -----

        public Reply Register(Call call)
        {
            string email = call.Text("email");
            string password = call.Text("password");
            string fullname = call.Text("fullname");
            string country = call.Text("country_code");
            if (email == "" || password == "" || fullname == "")
            {
                return Refuse(MissingField);
            }
            if (FindByEmail(email) != null)
            {
                return Refuse(EmailTaken);
            }
            if (country != "" && FindCountry(country) == null)
            {
                return Refuse(NotFound);
            }
            Account account = NewAccount();
            account.Email = email;
            account.Password = password;
            account.Fullname = fullname;
            account.Avatar = call.Text("avatar");
            account.Mobile = call.Text("mobile");
            account.Dob = call.Text("dob");
            account.Gender = call.Number("gender");
            account.CountryCode = country.ToUpperInvariant();
            account.Language = call.Number("language");
            account.DeviceId = call.Text("device_id");
            MakeActivationCode(account);
            Reply reply = Done("Registered.", UserDataOf(account, NewToken(account)));
            reply.language = account.Language;
            return reply;
        }

        public Reply Login(Call call)
        {
            string email = call.Text("email");
            string password = call.Text("password");
            if (email == "" || password == "")
            {
                return Refuse(MissingField);
            }
            Account account = FindByEmail(email);
            if (account == null || account.Password != password)
            {
                return Refuse(WrongLogin);
            }
            return SignIn(account, call);
        }

        public Reply LoginFacebook(Call call)
        {
            return SocialLogin("facebook", call.Text("token"), call);
        }

        public Reply LoginGoogle(Call call)
        {
            return SocialLogin("google", call.Text("token"), call);
        }

        public Reply LoginTwitter(Call call)
        {
            string secret = call.Text("access_token_secret");
            return SocialLogin("twitter", secret == "" ? "" : call.Text("access_token"), call);
        }

        public Reply ForgotPassword(Call call)
        {
            string email = call.Text("email");
            if (email == "")
            {
                return Refuse(MissingField);
            }
            Account account = FindByEmail(email);
            if (account == null)
            {
                return Refuse(NotFound);
            }
            account.ResetToken = RandomToken();
            Console.WriteLine("password reset token for " + account.Email + ": " + account.ResetToken);
            return Done("A reset link was sent to " + account.Email + ".");
        }

        public Reply ResetPassword(Call call)
        {
            string token = call.Text("token");
            if (token == "")
            {
                return Refuse(MissingField);
            }
            Account account = accounts.FirstOrDefault(a => a.ResetToken == token);
            if (account == null)
            {
                return Refuse(NotFound);
            }
            account.ResetToken = null;
            account.Password = RandomToken().Substring(0, 8);
            Console.WriteLine("new password for " + account.Email + ": " + account.Password);
            return Done("A new password was sent to " + account.Email + ".");
        }

        public Reply ChangePassword(Call call)
        {
            string current = call.Text("current_password");
            string next = call.Text("new_password");
            if (current == "" || next == "")
            {
                return Refuse(MissingField);
            }
            if (call.User.Password != current)
            {
                return Refuse(WrongPassword);
            }
            call.User.Password = next;
            return Done("Password changed.");
        }

        public Reply UpdateLanguage(Call call)
        {
            call.User.Language = call.Number("language");
            return Done("Language set to " + call.User.Language + ".");
        }

        public Reply ChangeCountry(Call call)
        {
            string code = call.Text("country_code");
            if (code == "")
            {
                return Refuse(MissingField);
            }
            SeedCountry country = FindCountry(code);
            if (country == null)
            {
                return Refuse(NotFound);
            }
            call.User.CountryCode = country.code;
            return Done("Country set to " + country.name + ".");
        }

        public Reply UpdateUserInfo(Call call)
        {
            string fullname = call.Text("fullname");
            string country = call.Text("country_code");
            if (fullname == "")
            {
                return Refuse(MissingField);
            }
            if (country != "" && FindCountry(country) == null)
            {
                return Refuse(NotFound);
            }
            Account user = call.User;
            user.Fullname = fullname;
            user.Avatar = call.Text("avatar");
            user.Mobile = call.Text("mobile");
            user.Dob = call.Text("dob");
            user.Gender = call.Number("gender");
            user.CountryCode = country.ToUpperInvariant();
            user.Shipping = new ShippingInfo
            {
                building_name = call.Text("building_name"),
                street = call.Text("street"),
                state = call.Text("state"),
                zip_code = call.Text("zip_code"),
                phone = call.Text("phone"),
                landmark = call.Text("landmark"),
                country = call.Text("country"),
            };
            return Done("Profile updated.", UserDataOf(user, call.Token));
        }

        public Reply ShippingDetail(Call call)
        {
            string phone = call.Text("phone");
            if (phone == "")
            {
                return Refuse(MissingField);
            }
            call.User.Shipping.phone = phone;
            return Done("Shipping phone set.");
        }

        // ----- activation -----

        public Reply ConfirmEmail(Call call)
        {
            string email = call.Text("email");
            if (email == "")
            {
                return Refuse(MissingField);
            }
            Account owner = FindByEmail(email);
            if (owner != null && owner != call.User)
            {
                return Refuse(EmailTaken);
            }
            if (owner == null)
            {
                call.User.Email = email;
                call.User.IsActivated = false;
            }
            MakeActivationCode(call.User);
            return Done("An activation code was sent to " + call.User.Email + ".");
        }

        public Reply SendActivationCode(Call call)
        {
            MakeActivationCode(call.User);
            return Done("An activation code was sent.");
        }

        public Reply Activate(Call call)
        {
            string code = call.Text("code");
            if (code == "")
            {
                return Refuse(MissingField);
            }
            if (call.User.ActivationCode == null || call.User.ActivationCode != code)
            {
                return Refuse(WrongActivationCode);
            }
            call.User.ActivationCode = null;
            call.User.IsActivated = true;
            return Done("Account activated.");
        }

        // ----- catalogue -----

        public Reply Countries(Call call)
        {
            CountryInfo[] countries = seed.countries.Select(c => new CountryInfo { code = c.code, name = c.name }).ToArray();
            return Done(countries.Length + " countries.", new { countries });
        }

        public Reply Categories(Call call)
        {
            return Done(seed.categories.Length + " categories.", new { categories = seed.categories });
        }

        /// <summary>The products of the country in ?code=; an unknown country has none.</summary>
        public Reply ProductsByCountry(Call call)
        {
            SeedCountry country = FindCountry(call.Query["code"].ToString());
            ProductInfo[] products = country == null
                ? new ProductInfo[0]
                : country.products.Select(p => ProductOf(p, country)).ToArray();
            return Done(products.Length + " products.", new { products });
        }

        /// <summary>The products of the category in ?id=, in the user's country, or in every country when the user has none.</summary>
        public Reply ProductsByCategory(Call call)
        {
            int category = call.QueryNumber("id", 0);
            SeedCountry own = FindCountry(call.User.CountryCode);
            IEnumerable<SeedCountry> countries = own == null ? seed.countries : new[] { own };
            ProductInfo[] products = countries
                .SelectMany(c => c.products.Where(p => p.category_id == category).Select(p => ProductOf(p, c)))
                .ToArray();
            return Done(products.Length + " products.", new { products });
        }

        public Reply Shop(Call call)
        {
            return Done(seed.packs.Length + " packs.", new { packs = seed.packs });
        }

        // ----- coins -----

        /// <summary>A paid store purchase credits its pack's coins to the user, once; data.coin = the pack's coins.</summary>
        public Reply Buy(Call call)
        {
            string productId = call.Text("product_id");
            string purchase = call.Text("token");
            if (productId == "" || purchase == "")
            {
                return Refuse(MissingField);
            }
            ItemInfo pack = seed.packs.FirstOrDefault(p => p.id == productId);
            if (pack == null)
            {
                return Refuse(NotFound);
            }
            if (!GameServerApp.TakePaidPurchase(purchase))
            {
                return Refuse(NotPaid);
            }
            call.User.Coin += pack.coin;
            return Done(pack.coin + " coins bought.", new { coin = pack.coin });
        }

        /// <summary>A paid store purchase credits its pack's coins to the friend whose account id is friend_id.</summary>
        public Reply SendCoinIap(Call call)
        {
            string productId = call.Text("product_id");
            string purchase = call.Text("token");
            string friendId = call.Text("friend_id");
            if (productId == "" || purchase == "" || friendId == "")
            {
                return Refuse(MissingField);
            }
            ItemInfo pack = seed.packs.FirstOrDefault(p => p.id == productId);
            Account friend = FindById(friendId);
            if (pack == null || friend == null)
            {
                return Refuse(NotFound);
            }
            if (!GameServerApp.TakePaidPurchase(purchase))
            {
                return Refuse(NotPaid);
            }
            friend.Coin += pack.coin;
            return Done(pack.coin + " coins sent to " + friend.Fullname + ".");
        }

        /// <summary>Credits coin_watch_ad to the user; data.coin = the coins credited.</summary>
        public Reply WatchAds(Call call)
        {
            int coin = seed.config.coin_watch_ad;
            call.User.Coin += coin;
            return Done(coin + " coins for the ad.", new { coin });
        }

        /// <summary>Credits coin_watch_ad to the friend whose account id is friend_id.</summary>
        public Reply SendCoinAds(Call call)
        {
            string friendId = call.Text("friend_id");
            if (friendId == "")
            {
                return Refuse(MissingField);
            }
            Account friend = FindById(friendId);
            if (friend == null)
            {
                return Refuse(NotFound);
            }
            friend.Coin += seed.config.coin_watch_ad;
            return Done(seed.config.coin_watch_ad + " coins sent to " + friend.Fullname + ".");
        }

        /// <summary>
        /// While the user has fewer than free_coin_balance coins and the wait is over, adds
        /// free_coin_amount (up to free_coin_balance) and starts a wait of free_coin_wait_seconds.
        /// </summary>
        public Reply FreeCoin(Call call)
        {
            Account user = call.User;
            DateTime now = GameServerApp.Now();
            string message = "Free coins are not ready yet.";
            if (user.Coin < seed.free_coin_balance && now >= user.NextFreeCoinAt)
            {
                user.Coin = Math.Min(user.Coin + seed.free_coin_amount, seed.free_coin_balance);
                user.NextFreeCoinAt = now.AddSeconds(seed.free_coin_wait_seconds);
                message = "Free coins granted.";
            }
            else if (user.Coin >= seed.free_coin_balance)
            {
                message = "Enough coins.";
            }
            return Done(message, new { coin = user.Coin, next_free_coin_in_second = SecondsToFreeCoin(user) });
        }

        public Reply UseCoupon(Call call)
        {
            return Refuse(call.Text("code") == "" ? MissingField : UnknownCoupon);
        }

        // ----- shares and friends -----

        public Reply ShareFacebook(Call call)
        {
            return Share(call.User, "facebook", seed.config.limit_share_facebook_per_day, seed.config.coin_share_facebook);
        }

        public Reply ShareInstagram(Call call)
        {
            return Share(call.User, "instagram", seed.config.limit_share_instagram_per_day, seed.config.coin_share_instagram);
        }

        public Reply ShareSnapchat(Call call)
        {
            return Share(call.User, "snapchat", seed.config.limit_share_snapchat_per_day, seed.config.coin_share_snapchat);
        }

        public Reply ShareWhatapps(Call call)
        {
            return Share(call.User, "whatapps", seed.config.limit_share_whatapps_per_day, seed.config.coin_share_whatapps);
        }

        /// <summary>Credits coin_invite_friend for each id in ids that this user has not invited before.</summary>
        public Reply InviteFriends(Call call)
        {
            string[] ids = IdsOf(call);
            if (ids.Length == 0)
            {
                return Refuse(MissingField);
            }
            int fresh = ids.Count(id => call.User.InvitedIds.Add(id));
            int coin = fresh * seed.config.coin_invite_friend;
            call.User.Coin += coin;
            return Done(fresh + " friends invited, " + coin + " coins.");
        }

        public Reply RequestFriends(Call call)
        {
            string[] ids = IdsOf(call);
            if (ids.Length == 0)
            {
                return Refuse(MissingField);
            }
            return Done(ids.Length + " friends asked.");
        }

        // ----- game -----

        /// <summary>Starts ?level= with ?product_id=; lock = the level is above the user's open level.</summary>
        public Reply StartGame(Call call)
        {
            int level = call.QueryNumber("level", 0);
            int productId = call.QueryNumber("product_id", 0);
            if (level < 1 || level > seed.level_count || FindProduct(productId) == null)
            {
                return Refuse(NotFound);
            }
            bool locked = level > call.User.Level;
            bool firstPlay = !call.User.Played.Contains(level + ":" + productId);
            if (!locked)
            {
                call.User.Played.Add(level + ":" + productId);
                call.User.CurrentGame = new[] { level, productId };
            }
            return Done(locked ? "Level " + level + " is locked." : "Level " + level + " started.", new { @lock = locked, first_play = firstPlay });
        }

        /// <summary>
        /// Ends the started game with ?status= (1 won, 0 lost). An end with no started game, or
        /// whose ?level= differs from it, is a hack and counts nothing. A won game adds a winner
        /// and a notification and opens the next level.
        /// </summary>
        public Reply EndGame(Call call)
        {
            int status = call.QueryNumber("status", -1);
            if (status != 0 && status != 1)
            {
                return Refuse(MissingField);
            }
            Account user = call.User;
            int[] game = user.CurrentGame;
            user.CurrentGame = null;
            if (game == null || call.QueryNumber("level", game[0]) != game[0])
            {
                return Done("This is not the game that was started.", new { hack = true });
            }
            if (status == 0)
            {
                return Done("Level " + game[0] + " lost.", new { hack = false });
            }

            SeedCountry country;
            SeedProduct product = FindProduct(game[1], out country);
            string time = Stamp(GameServerApp.Now());
            winners.Add(new UserWinner { fullname = user.Fullname, product = product.name, time = time, country_code = country.code });
            user.Notifications.Add(new NotificationNote
            {
                id = nextNotificationId++,
                type = 1,
                name = product.name,
                target_id = product.id.ToString(CultureInfo.InvariantCulture),
                content = "You won " + product.name + " at level " + game[0] + ".",
                time = time,
            });
            user.Level = Math.Max(user.Level, Math.Min(game[0] + 1, seed.level_count));
            return Done("Level " + game[0] + " won.", new { hack = false });
        }

        /// <summary>Every winner, newest first, a page of page_size by ?page= (from 1).</summary>
        public Reply Winners(Call call)
        {
            List<UserWinner> newestFirst = Enumerable.Reverse(winners).ToList();
            int page = Math.Max(1, call.QueryNumber("page", 1));
            int last = LastPage(newestFirst.Count);
            UserWinner[] rows = newestFirst.Skip((page - 1) * seed.page_size).Take(seed.page_size).ToArray();
            return Done(rows.Length + " winners.", new { current_page = page, last_page = last, winners = rows });
        }

        /// <summary>The user's notifications, newest first, a page of page_size by ?page= (from 1).</summary>
        public Reply Notifications(Call call)
        {
            List<NotificationNote> newestFirst = Enumerable.Reverse(call.User.Notifications).ToList();
            int page = Math.Max(1, call.QueryNumber("page", 1));
            NotificationNote[] rows = newestFirst.Skip((page - 1) * seed.page_size).Take(seed.page_size).ToArray();
            return Done(rows.Length + " notifications.", new
            {
                total = newestFirst.Count,
                current_page = page,
                last_page = LastPage(newestFirst.Count),
                per_page = seed.page_size,
                notifications = rows,
            });
        }

        public Reply ClearNotifications(Call call)
        {
            int count = call.User.Notifications.Count;
            call.User.Notifications.Clear();
            return Done(count + " notifications cleared.");
        }

        public Reply DeleteNotification(Call call)
        {
            int id = call.QueryNumber("id", 0);
            if (call.User.Notifications.RemoveAll(n => n.id == id) == 0)
            {
                return Refuse(NotFound);
            }
            return Done("Notification " + id + " deleted.");
        }

        // ----- helpers -----

        private Reply SocialLogin(string network, string token, Call call)
        {
            if (token == "")
            {
                return Refuse(BadSocialToken);
            }
            string key = network + ":" + token;
            Account account = accounts.FirstOrDefault(a => a.SocialKey == key);
            if (account == null)
            {
                account = NewAccount();
                account.SocialKey = key;
                account.Fullname = network + " player " + account.Id;
            }
            return SignIn(account, call);
        }

        /// <summary>A fresh token and the user's data; the login request also sets language and device.</summary>
        private Reply SignIn(Account account, Call call)
        {
            account.Language = call.Number("language");
            account.DeviceId = call.Text("device_id");
            return Done("Signed in.", UserDataOf(account, NewToken(account)));
        }

        private Reply Share(Account user, string target, int limit, int coin)
        {
            string key = target + ":" + GameServerApp.Now().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            user.Shares.TryGetValue(key, out int done);
            if (done >= limit)
            {
                return Refuse(ShareLimit);
            }
            user.Shares[key] = done + 1;
            user.Coin += coin;
            return Done(coin + " coins for sharing.", new { coin });
        }

        private Account NewAccount()
        {
            Account account = new Account
            {
                Id = accounts.Count + 1,
                CreatedAt = GameServerApp.Now(),
                Coin = seed.start_coin,
            };
            accounts.Add(account);
            return account;
        }

        private string NewToken(Account account)
        {
            string token = RandomToken();
            tokens[token] = account;
            return token;
        }

        private void MakeActivationCode(Account account)
        {
            account.ActivationCode = RandomNumberGenerator.GetInt32(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            string who = account.Email == "" ? "user " + account.Id : account.Email;
            Console.WriteLine("activation code for " + who + ": " + account.ActivationCode);
        }

        private static string RandomToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }

        private Account FindByEmail(string email)
        {
            return accounts.FirstOrDefault(a => a.Email != "" && string.Equals(a.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private Account FindById(string id)
        {
            return int.TryParse(id, out int number) ? accounts.FirstOrDefault(a => a.Id == number) : null;
        }

        private SeedCountry FindCountry(string code)
        {
            return seed.countries.FirstOrDefault(c => string.Equals(c.code, code, StringComparison.OrdinalIgnoreCase));
        }

        private SeedProduct FindProduct(int id)
        {
            return FindProduct(id, out _);
        }

        private SeedProduct FindProduct(int id, out SeedCountry country)
        {
            foreach (SeedCountry c in seed.countries)
            {
                foreach (SeedProduct p in c.products)
                {
                    if (p.id == id)
                    {
                        country = c;
                        return p;
                    }
                }
            }
            country = null;
            return null;
        }

        private static string[] IdsOf(Call call)
        {
            return call.Text("ids").Split(',').Select(id => id.Trim()).Where(id => id != "").Distinct().ToArray();
        }

        private int LastPage(int count)
        {
            return Math.Max(1, (count + seed.page_size - 1) / seed.page_size);
        }

        /// <summary>Seconds until free coins may be granted again; 0 at free_coin_balance coins or more.</summary>
        private int SecondsToFreeCoin(Account user)
        {
            if (user.Coin >= seed.free_coin_balance)
            {
                return 0;
            }
            double left = (user.NextFreeCoinAt - GameServerApp.Now()).TotalSeconds;
            return left > 0 ? (int)Math.Ceiling(left) : 0;
        }

        private UserData UserDataOf(Account account, string token)
        {
            return new UserData
            {
                token = token,
                config = seed.config,
                user = new UserInfo
                {
                    id = account.Id,
                    email = account.Email,
                    fullname = account.Fullname,
                    mobile = account.Mobile,
                    dob = account.Dob,
                    country_code = account.CountryCode,
                    avatar = account.Avatar,
                    gender = account.Gender,
                    create_at = Stamp(account.CreatedAt),
                    coin = account.Coin,
                    next_free_coin_in_second = SecondsToFreeCoin(account),
                    level = account.Level,
                    shipping = account.Shipping,
                    language = account.Language,
                    is_activated = account.IsActivated,
                },
            };
        }

        private static ProductInfo ProductOf(SeedProduct product, SeedCountry country)
        {
            return new ProductInfo
            {
                id = product.id,
                name = product.name,
                price = product.price,
                image = product.image,
                quantity = product.quantity,
                currency = country.currency,
                status = product.quantity > 0 ? 1 : 0,
                message = "",
            };
        }

        private static string Stamp(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static Reply Done(string message, object data = null)
        {
            return new Reply { status = 1, message = message, data = data };
        }

        private static Reply Refuse(int error)
        {
            return new Reply { status = 0, message = errorTexts[error], errors = new[] { error } };
        }
    }
}
