/*
 * Request and response shapes for reporting the end of a level with its level number and status;
 * the response carries a single hack flag.
 */
using UnityEngine;

namespace ENET.API
{
    public class ACTION_Endgame
    {
        public class Request
        {
            public int level;
            public int status;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public Data data;

            [System.Serializable]
            public class Data
            {
                public bool hack;
            }
        }
    }
}
