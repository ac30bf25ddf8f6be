/*
 * Picks up a world item when the player touches it. It fills the first free inventory slot with
 * slotButton, tells every RandomItemSpawn where it was taken from, plays sound 0 and destroys
 * itself. When all slots are occupied nothing happens and the item stays.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    Inventory inventory;
    public GameObject slotButton;

    private RandomItemSpawn[] itemSpawners; // Ссылка на все спавнеры предметов
    private Vector3 pickupPosition;
    Sounds sounds;

    void Start()
    {
        // Needs an object tagged Player that carries an Inventory.
        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>();
        itemSpawners = FindObjectsOfType<RandomItemSpawn>(); // Получаем все спавнеры предметов
        sounds = FindObjectOfType<Sounds>(); //нахождение скрипта
        Debug.Log("Инвентарь и спавнеры инициализированы.");
    }
        private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Игрок столкнулся с предметом.");

            for (int i = 0; i < inventory.slots.Length; i++)
            {
                // A slot is free when it has no children; the new slotButton child makes it
                // occupied at once.
                if (!inventory.slots[i].GetComponent<Slot>().IsOccupied())
                {
                    Debug.Log("Найден пустой слот на индексе: " + i);
                    inventory.isFull[i] = true;
                    Instantiate(slotButton, inventory.slots[i].transform);
                    pickupPosition = transform.position; // Сохраняем позицию подобранного предмета
                    // Each spawner checks the position against its own points, so only spawners
                    // with a point within 0.1 units start a respawn.
                    foreach (RandomItemSpawn spawner in itemSpawners)
                    {
                        spawner.ItemPicked(pickupPosition); // Оповещаем спавнеры об уборке предмета с его позиции
                        Debug.Log("Спавнер уведомлен на позиции: " + pickupPosition);
                    }
                    sounds.PlaySound(0);
                    Debug.Log("Предмет поднят на позиции: " + pickupPosition);
                    Destroy(gameObject);
                    break;
                }
            }
        }
    }
}
