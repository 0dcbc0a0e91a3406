using UnityEngine;

namespace ENET.API
{
    /// <summary>
    /// What an API call hands its callback: the parsed response, or no content when the transport
    /// failed.
    /// </summary>
    [System.Serializable]
    public class MessageWrapper
    {
        [SerializeField]
        private BaseResponse message;
        [SerializeField]
        private bool transportOk;

        public BaseResponse Message
        {
            get { return message; }
        }

        /// <summary>
        /// The request never got an answer from the server.
        /// </summary>
        public bool IsError
        {
            get { return !transportOk; }
        }

        /// <summary>
        /// The server answered and accepted the request (status 1).
        /// </summary>
        public bool IsSuccess
        {
            get { return transportOk && message != null && message.status == 1; }
        }

        public void SetContent(BaseResponse msg, bool ok)
        {
            message = msg;
            transportOk = ok;
        }
    }
}
