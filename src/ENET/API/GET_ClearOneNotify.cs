/*
 * Holds the UserWinner entry used by the winner list, plus request and response shapes for
 * clearing one notification by id, with UsingToken set to true.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class UserWinner
    {
        public string fullname;
        public string product;

        public string time;
        public string country_code;
    }


    public class GET_ClearOneNotify
    {
        public class Request : BaseRequest
        {
            public int id;

            public override bool UsingToken => true;
        }

        public class Response : BaseResponse
        {
        }
    }
}
