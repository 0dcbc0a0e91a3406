/*
 * Shapes for a password reset: the request carries a token field with UsingToken set to true, and
 * the response adds no fields.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ResetPassword
    {
        public class Request : BaseRequest
        {
            public string token;

            public override bool UsingToken => true;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
