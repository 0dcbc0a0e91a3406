using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// Earn coins by watching a video; its content is in the scene.
    /// </summary>
    public class PopupEarnItAndSend : PopupBase
    {
        public void Show(bool isSend, GameObject caller)
        {
            Show();
        }
    }
}
