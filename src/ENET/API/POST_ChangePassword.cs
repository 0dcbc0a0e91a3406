/*
 * Shapes for changing a password: the request sends the current and new passwords with UsingToken
 * set to true, and the response adds no fields.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_ChangePassword
    {
        public class Request : BaseRequest
        {
            public string current_password;
            public string new_password;
            public override bool UsingToken => true;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
        }
    }
}
