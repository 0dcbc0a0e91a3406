using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// The category row of the home popup; its buttons call PopupHome.OnCategoryClick.
    /// </summary>
    public class CategoriesManager : MonoBehaviour
    {
    }
}
