/*
 * Shapes for confirming an in-app purchase with a product id and a token; the response returns a
 * coin amount under data.coin.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ConfirmIAP
    {
        public class Request
        {
            public string product_id;

            public string token;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public Data data;

            [System.Serializable]
            public class Data
            {
                public int coin;
            }
        }
    }
}
