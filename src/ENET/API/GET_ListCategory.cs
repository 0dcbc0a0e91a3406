/*
 * Shapes for listing categories: the request is empty, and the response wraps an array of
 * CategoryItem entries (id, name, description, icon), so the array sits under data.categories.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class CategoryItem
    {
        public int id;
        public string name;
        public string description;
        public string icon;
    }

    public class GET_ListCategory
    {
        public class Request
        {

        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public CategoryData data;

            [System.Serializable]
            public class CategoryData
            {
                public CategoryItem[] categories;
            }
        }
    }
}
