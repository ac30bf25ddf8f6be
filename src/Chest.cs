/*
 * Shows or hides the chest panel and pauses game time while it is open by setting timeScale to 0.
 */
using UnityEngine;
public class Chest : MonoBehaviour
{
    public bool[] isFull;
    public GameObject[] slots;
    public GameObject group;

    public void ChestOn()
    {
        group.SetActive(true);
        Time.timeScale = 0;
    }

    public void ChestOff() 
    { 
        group.SetActive(false);
        Time.timeScale = 1;
    }
}
