/*
 * Shapes for fetching the winner list: the request sets UsingToken to true and carries a token
 * field, and the response returns one page of UserWinner entries with the current and last page
 * numbers.
 */
using UnityEngine;

namespace ENET.API
{
    public class GET_WinnerList
    {
        public class Request : BaseRequest
        {
            public string token;
            public override bool UsingToken => true;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public WinnerData data;
            [System.Serializable]
            public class WinnerData
            {
                public int current_page;
                public int last_page;
                public UserWinner[] winners;
            }
        }
    }
}
