/*
 * Request and response shapes for sending purchased coins to a friend, naming the product id, the
 * token and friend_id.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_SendCoinIAP
    {
        public class Request
        {
            public string product_id;

            public string token;

            public string friend_id;

        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
