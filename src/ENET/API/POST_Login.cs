/*
 * Shapes for logging in: the request holds email and password, token and access-token fields, a
 * device id and a language number, and the response returns UserData.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_Login
    {
        public class Request : BaseRequest
        {
            public string email;
            public string password;

            public string token;

            public string access_token;

            public string access_token_secret;

            public string device_id;

            public int language;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public UserData data;
        }
    }
}
