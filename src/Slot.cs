/*
 * Counts an inventory slot as filled while it has a child, clears its isFull flag when emptied,
 * and drops its item back into the world.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
    Inventory inventory;
    public int i;

    Sounds sounds;

    void Start()
    {
        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>();
        sounds = FindObjectOfType<Sounds>(); //нахождение скрипта
    }
    public bool IsOccupied()
    {
        return transform.childCount > 0;
    }


    public void FixedUpdate()
    {
        //если нет компонентов
        if (transform.childCount <= 0)
        {
            inventory.isFull[i] = false;
        }
    }

    public void DropItem()
    {
        foreach (Transform child in transform)
        {
            // Each child needs a Spawn component, which places the world item below the player
            // before the UI child is destroyed.
            child.GetComponent<Spawn>().SpawnDroppedItem();
            Destroy(child.gameObject);
        }
        sounds.PlaySound(4);
    }
}
