/*
 * Toggles the inventory panel, playing sound 1 on open and sound 4 on close. slots and isFull
 * share the same indexes: PickUp sets a flag when it fills a slot, and Slot clears the flag when
 * the slot is emptied.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public bool[] isFull;
    public GameObject[] slots;
    bool inventoryOn;
    public GameObject inventorygroup;

    Sounds sounds;
    private void Start()
    {
        inventoryOn = false;
        sounds = FindObjectOfType<Sounds>(); //нахождение скрипта
    }

    public void Chest()
    {
        if (!inventoryOn)
        {
            inventoryOn = true;
            inventorygroup.SetActive(true);
            sounds.PlaySound(1);
        }
        else
        {
            inventoryOn = false;
            inventorygroup.SetActive(false);
            sounds.PlaySound(4);
        }
    }
}
