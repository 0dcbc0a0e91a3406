/*
 * Empty request and response shapes for the resend-code call.
 */
using UnityEngine;

namespace ENET.API
{
    public class ResendCode
    {
        public class Request
        {
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
