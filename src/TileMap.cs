/*
 * Picks a tile variant. Hard shows the hard object and hides the easy one; easy shows the easy
 * object and destroys the hard one, so an easy tile cannot become hard later.
 */
using UnityEngine;

public class TileMap : MonoBehaviour
{
    public GameObject easyObject;
    public GameObject hardObject;

    [SerializeField] public float fSizeY;

    public void Active(bool isHard)
    {
        if (hardObject != null)
        {
            if(isHard == true)
            {
                hardObject.SetActive(isHard);
            }    
            else
            {
                Destroy(hardObject);
            }
        }
        if (easyObject != null)
        {
            easyObject.SetActive(!isHard);
        }
    }
}
