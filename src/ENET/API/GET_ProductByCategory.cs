/*
 * Shapes for listing the products in a category: the request sends the category id as a string,
 * and the response holds ProductInfo entries under data.products.
 */
using UnityEngine;

namespace ENET.API
{
    public class GET_ProductByCategory
    {
        public class Request
        {
            public string id;
        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public ProductData data;

            [System.Serializable]
            public class ProductData
            {
                public ProductInfo[] products;
            }
        }
    }
}
