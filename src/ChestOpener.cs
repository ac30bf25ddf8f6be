/*
 * Opens the chest, which also pauses time, when this object's collider is clicked.
 */
using UnityEngine;

public class ChestOpener : MonoBehaviour
{
    public Chest chest;
    public void OnMouseDown()
    {
        chest.ChestOn();
    }

}
