/*
 * Shapes for the watch-ad call: an empty request and a response that returns a coin amount under
 * data.coin.
 */
using UnityEngine;

namespace ENET.API
{
    public class GET_WatchAds
    {
        public class Request
        {

        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public DataAds data;

            [System.Serializable]
            public class DataAds
            {
                public int coin;
            }
        }
    }
}
