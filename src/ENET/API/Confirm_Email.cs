/*
 * Request and response shapes for submitting an email; the response adds no fields to
 * BaseResponse.
 */
using UnityEngine;

namespace ENET.API
{
    public class Confirm_Email
    {
        public class Request
        {
            public string email;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
