/*
 * Serializable game settings: coin rewards for inviting, watching an ad and sharing on each of
 * four networks, plus per-day share limits for each network.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class ConfigGame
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
}
