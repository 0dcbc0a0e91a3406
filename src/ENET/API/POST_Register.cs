/*
 * Shapes for registering an account: the request carries profile fields, with gender and language
 * as ints and dob as a string, and the response returns a language number beside UserData.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_Register
    {
        [System.Serializable]
        public class Request : BaseRequest
        {
            public string email;
            public string fullname;
            public string password;
            public string avatar;
            public string mobile;
            public string dob;
            public int gender;
            public string country_code;
            public int language;
            public string device_id;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public int language;
            public UserData data;
        }
    }
}
