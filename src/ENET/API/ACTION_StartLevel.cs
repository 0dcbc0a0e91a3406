/*
 * Request and response shapes for starting a level for a product; the response reports a lock flag
 * and first_play.
 */
using UnityEngine;

namespace ENET.API
{
    public class ACTION_StartLevel
    {
        public class Request
        {
            public int level;
            public int product_id;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public StartLevelData data;

            [System.Serializable]
            public class StartLevelData
            {
                /// <summary>
                /// The @ lets the keyword lock serve as a field name, so the serialized key stays
                /// lock.
                /// </summary>
                public bool @lock;
                public bool first_play;
            }
        }
    }
}
