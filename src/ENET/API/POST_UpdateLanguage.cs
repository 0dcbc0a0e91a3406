/*
 * Request and response shapes for updating the language number; the response adds no fields to
 * BaseResponse.
 */
using UnityEngine;

namespace ENET.API
{
    public class POST_UpdateLanguage
    {
        public class Request : BaseRequest
        {
            public int language;
        }

        [SerializeField]
        public class Response : BaseResponse
        {

        }
    }
}
