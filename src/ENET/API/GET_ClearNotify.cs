/*
 * Shapes for clearing notifications; the request overrides UsingToken to true and also carries its
 * own token field.
 */
using UnityEngine;

namespace ENET.API
{
    public class GET_ClearNotify
    {
        public class Request : BaseRequest
        {
            public string token;
            public override bool UsingToken => true;
        }

        public class Response : BaseResponse
        {
        }
    }
}
