/*
 * Request and response shapes for sending an activation code; the response adds nothing to
 * BaseResponse.
 */
using UnityEngine;

namespace ENET.API
{
    public class Activated
    {
        public class Request
        {
            public string code;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
