/*
 * The user payload returned by login, registration and profile updates: a token, the game config
 * and the user's profile, with shipping details nested inside the profile.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class UserData
    {
        public string token;
        public ConfigGame config;
        public User user;

        [System.Serializable]
        public class User
        {
            public int id;
            public string email;
            public string fullname;
            public string mobile;
            public string dob;
            public string country_code;
            public string avatar;
            public int gender;
            /// <summary>
            /// create_at and dob stay strings as received; no date parsing happens here.
            /// </summary>
            public string create_at;
            public int coin;
            public int next_free_coin_in_second;
            public int level;
            /// <summary>
            /// A nested object, so ShippingInfo must keep [System.Serializable] for Unity's
            /// serializer to fill it.
            /// </summary>
            public ShippingInfo shipping;
            public int language;
            public bool is_activated;
        }

        [System.Serializable]
        public class ShippingInfo
        {
            public string building_name;
            public string street;
            public string state;
            public string zip_code;
            public string phone;
            public string landmark;
            public string country;
        }
    }
}
