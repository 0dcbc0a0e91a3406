/*
 * Shapes for the share-image call: the request only sets UsingToken to true, and the response
 * returns a coin amount under data.coin.
 */
using UnityEngine;

namespace ENET.API
{
    public class GET_ShareImage
    {
        public class Request : BaseRequest
        {
            public override bool UsingToken => true;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public DataCoin data;

            [System.Serializable]
            public class DataCoin
            {
                public int coin;
            }
        }
    }
}
