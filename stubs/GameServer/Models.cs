// Stand-in for the game's server: the seed data, the accounts it keeps and the JSON shapes it
// answers with. Wire field names are those of the client's ENET.API classes.
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GameServer
{
    /// <summary>The answer envelope of every call, in the shape of the client's BaseResponse.</summary>
    internal sealed class Reply
    {
        public int status;
        public string message;
        public int[] errors = new int[0];
        /// <summary>Only the register answer has it.</summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? language;
        /// <summary>Left out when a call has nothing to give, so the client makes an empty one.</summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public object data;
    }

    /// <summary>Rewards and share limits, the client's ConfigGame.</summary>
    internal sealed class ConfigGame
    {
        public int coin_invite_friend;
        public int coin_watch_ad;
        public int coin_share_facebook;
        public int coin_share_instagram;
        public int coin_share_snapchat;
        public int coin_share_whatapps;
        public int limit_share_facebook_per_day;
        public int limit_share_instagram_per_day;
        public int limit_share_snapchat_per_day;
        public int limit_share_whatapps_per_day;
    }

    /// <summary>The content of seed.json.</summary>
    internal sealed class Seed
    {
        public string min_version;
        public int start_coin;
        public int free_coin_balance;
        public int free_coin_amount;
        public int free_coin_wait_seconds;
        public int level_count;
        public int page_size;
        public ConfigGame config;
        public CategoryItem[] categories;
        public SeedCountry[] countries;
        public ItemInfo[] packs;
    }

    internal sealed class SeedCountry
    {
        public string code;
        public string name;
        public string currency;
        public SeedProduct[] products;
    }

    internal sealed class SeedProduct
    {
        public int id;
        public string name;
        public int price;
        public string image;
        public int quantity;
        public int category_id;
    }

    internal sealed class CategoryItem
    {
        public int id;
        public string name;
        public string description;
        public string icon;
    }

    /// <summary>A coin pack of the shop.</summary>
    internal sealed class ItemInfo
    {
        public string id;
        public int coin;
        public float price;
    }

    internal sealed class CountryInfo
    {
        public string code;
        public string name;
    }

    internal sealed class ProductInfo
    {
        public int id;
        public string name;
        public int price;
        public string image;
        public int quantity;
        public string currency;
        public int status;
        public string message;
    }

    internal sealed class ShippingInfo
    {
        public string building_name = "";
        public string street = "";
        public string state = "";
        public string zip_code = "";
        public string phone = "";
        public string landmark = "";
        public string country = "";
    }

    internal sealed class UserInfo
    {
        public int id;
        public string email;
        public string fullname;
        public string mobile;
        public string dob;
        public string country_code;
        public string avatar;
        public int gender;
        public string create_at;
        public int coin;
        public int next_free_coin_in_second;
        public int level;
        public ShippingInfo shipping;
        public int language;
        public bool is_activated;
    }

    internal sealed class UserData
    {
        public string token;
        public ConfigGame config;
        public UserInfo user;
    }

    internal sealed class UserWinner
    {
        public string fullname;
        public string product;
        public string time;
        public string country_code;
    }

    internal sealed class NotificationNote
    {
        public string content;
        public string time;
        public int type;
        public string target_id;
        public string name;
        public int id;
    }

    /// <summary>A player's account and what the server counts for it.</summary>
    internal sealed class Account
    {
        public int Id;
        public string Email = "";
        /// <summary>Null for an account made by a social sign-in.</summary>
        public string Password;
        /// <summary>"facebook:TOKEN", "google:TOKEN" or "twitter:TOKEN" for a social account.</summary>
        public string SocialKey;
        public string Fullname = "";
        public string Mobile = "";
        public string Dob = "";
        public string CountryCode = "";
        public string Avatar = "";
        public int Gender;
        public int Language;
        public string DeviceId = "";
        public DateTime CreatedAt;
        public int Coin;
        /// <summary>The highest level open to the player.</summary>
        public int Level = 1;
        public bool IsActivated;
        public string ActivationCode;
        public string ResetToken;
        public DateTime NextFreeCoinAt;
        public ShippingInfo Shipping = new ShippingInfo();
        /// <summary>Shares done, by "target:yyyy-MM-dd".</summary>
        public Dictionary<string, int> Shares = new Dictionary<string, int>();
        public HashSet<string> InvitedIds = new HashSet<string>();
        /// <summary>"level:product" of every game started.</summary>
        public HashSet<string> Played = new HashSet<string>();
        /// <summary>The game started and not ended yet: level and product id.</summary>
        public int[] CurrentGame;
        /// <summary>Newest last.</summary>
        public List<NotificationNote> Notifications = new List<NotificationNote>();
    }
}
