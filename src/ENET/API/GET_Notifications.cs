/*
 * Shapes for paging through notifications: the request names a page number, and the response holds
 * one page of NotificationNote entries with total, page and per-page counters.
 */
using UnityEngine;

namespace ENET.API 
{
    [System.Serializable]
    public class NotificationNote
    {
        public string content;
        public string time;
        public int type;
        public string target_id;
        public string name;
        public int id;
    }
    public class GET_Notifications
    {
        public class Request : BaseRequest
        {
            public int page;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            /// <summary>
            /// The nested NotifyData class carries [System.Serializable], which Unity's serializer
            /// needs in order to fill a nested object of a custom class.
            /// </summary>
            public NotifyData data;
            [System.Serializable]
            public class NotifyData
            {
                public int total;
                public int current_page;
                public int last_page;
                public int per_page;
                public NotificationNote[] notifications;
            }
        }
    }
}
