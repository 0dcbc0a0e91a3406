/*
 * Request and response shapes for sending a shipping phone number; the response adds no fields.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ShippingDetail
    {
        public class Request
        {
            public string phone;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
