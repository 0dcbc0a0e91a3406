/*
 * Shapes for listing countries: the request is empty, and the response holds pairs of country code
 * and name under data.countries.
 */
using UnityEngine;

namespace ENET.API
{
    [System.Serializable]
    public class CountryInfo
    {
        public string code;
        public string name;
    }

    public class GET_ListCountry
    {
        public class Request
        {

        }

        [System.Serializable]
        public class Response : BaseResponse
        {
            public CountryData data;

            [System.Serializable]
            public class CountryData
            {
                public CountryInfo[] countries;
            }
        }
    }
}
