/*
 * Request and response shapes for the send-coin watch-ads call; the request names only a
 * friend_id.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_SendCoinWatchAds
    {
        public class Request
        {
            public string friend_id;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
