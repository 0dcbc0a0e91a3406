/*
 * Shapes for listing shop packs: the request is empty, and the response lists ItemInfo packs, each
 * with a string id, a coin count and a float price.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class ItemInfo
    {
        public string id;
        public int coin;
        public float price;
    }

    public class GET_ShopItem
    {
        public class Request
        {

        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public ItemData data;

            [System.Serializable]
            public class ItemData
            {
                public ItemInfo[] packs;
            }
        }
    }
}
