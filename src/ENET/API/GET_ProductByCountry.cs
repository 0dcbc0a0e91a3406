/*
 * Defines ProductInfo, which the product lists share, and the shapes for listing products by
 * country code with UsingToken set to true.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class ProductInfo
    {
        public int id;
        public string name;
        public int price;
        public string image;
        /// <summary>
        /// NonSerialized keeps sprite out of the JSON, so it stays null after parsing until other
        /// code assigns it.
        /// </summary>
        [System.NonSerialized]
        public Sprite sprite;
        public int quantity;
        public string currency;
        public int status;
        public string message;
    }

    public class GET_ProductByCountry
    {
        public class Request : BaseRequest
        {
            public string code;

            public override bool UsingToken => true;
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
