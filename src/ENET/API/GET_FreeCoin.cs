/*
 * Shapes for the free-coin call: the request adds nothing to BaseRequest, and the response returns
 * a coin amount and the seconds until the next free coin.
 */
using UnityEngine;

namespace ENET.API {
    [System.Serializable]
    public class FreeCoinInfo
    {
        public int coin;
        public int next_free_coin_in_second;
    }

    public class GET_FreeCoin
    {
        public class Request : BaseRequest
        {

        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public FreeCoinInfo data;
        }
    }
}
