using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// A button shown only while it can be used.
    /// </summary>
    public class EnableButton : MonoBehaviour
    {
        public void SetActive(bool isEnable)
        {
            gameObject.SetActive(isEnable);
        }
    }
}
