using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// A popup shows and hides by activating its object.
    /// </summary>
    public class PopupBase : MonoBehaviour
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }
    }
}
