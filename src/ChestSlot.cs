/*
 * Counts a chest slot as filled while it has a child, clears its chest flag when emptied, and can
 * drop its items into the world.
 */
using UnityEngine;

public class ChestSlot : MonoBehaviour
{
    private Chest chest;
    public int i;

    void Start()
    {
        chest = GameObject.FindGameObjectWithTag("Chest").GetComponent<Chest>();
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
            // Only clears the flag; i must be a valid index into the chest's isFull array.
            chest.isFull[i] = false;
        }
    }

    public void DropItem()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<Spawn>().SpawnDroppedItem();
            Destroy(child.gameObject);
        }
    }
}
