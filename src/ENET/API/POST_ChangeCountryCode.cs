/*
 * Request and response shapes for changing the country code; the response adds no fields to
 * BaseResponse.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ChangeCountryCode
    {
        public class Request
        {
            public string country_code;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
