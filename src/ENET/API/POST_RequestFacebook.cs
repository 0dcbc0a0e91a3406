/*
 * Request and response shapes for a Facebook request, with ids given as an array and as a single
 * string, plus a facebook_id.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_RequestFacebook
    {
        public class Request
        {
            public string[] id;

            public string ids;

            public string facebook_id;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
