/*
 * Shapes for updating the user profile: the request sends the profile fields and then flat
 * shipping fields, and the response returns UserData.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_UpdateUserInfo
    {
        public class Request : BaseRequest
        {
            public string fullname;
            public string avatar;
            public string mobile;
            public string dob;
            public int gender;
            public string country_code;

            /// <summary>
            /// These seven fields match UserData.ShippingInfo by name, but they are sent at the top
            /// level rather than nested.
            /// </summary>
            public string building_name;
            public string street;
            public string state;
            public string zip_code;
            public string phone;
            public string landmark;
            public string country;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public UserData data;
        }
    }
}
