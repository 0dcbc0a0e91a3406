/*
 * Shapes for a forgotten-password request by email; the response adds no fields to BaseResponse.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ForgotPassword
    {
        public class Request : BaseRequest
        {
            public string email;
        }

        [SerializeField]
        public class Response : BaseResponse
        {

        }
    }
}
