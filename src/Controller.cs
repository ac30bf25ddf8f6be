using UnityEngine;

public class Controller : MonoBehaviour
{
    // Массив объектов, которые нужно отключить
    public GameObject[] objectsToDisable;

    // Массив объектов, которые нужно включить
    public GameObject[] objectsToEnable;

    // Ссылка на скрипт NPC
    public NPC npc;

    void Awake()
    {
        // Подписка на событие OnItemRemoved
        npc.OnItemRemoved += DisperseFog;
    }

    // Метод для отключения всех объектов из массива
    public void DisperseFog()
    {
        // Disabling runs before enabling, so an object in both arrays ends up active.
        foreach (GameObject obj in objectsToDisable)
        {
            obj.SetActive(false);
        }

        // Включение всех объектов из массива
        foreach (GameObject obj in objectsToEnable)
        {
            obj.SetActive(true);
        }
    }
}
