/*
 * Shapes for redeeming a coupon code: the response carries the granted coin amount under data.coin
 * and an array of error strings.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ConfirmCoupon
    {
        public class Request
        {
            public string code;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public Data data;

            public string[] errors;

            [System.Serializable]
            public class Data
            {
                public int coin;
            }
        }
    }
}
