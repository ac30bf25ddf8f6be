using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomItemSpawn : MonoBehaviour
{
    public GameObject[] items; // Массив префабов предметов
    public List<Transform> spawnPoints; // Список точек, где появляются предметы
    public float respawnTime; // Время до возрождения предмета

    void Start()
    {
        Spawn();
    }

    // Изначальное размещение предметов
    void Spawn()
    {
        foreach (Transform spawnPoint in spawnPoints)
        {
            // The int overload excludes the upper bound, so any index of items can come up; an
            // empty items array throws.
            int randomItemIndex = Random.Range(0, items.Length);
            
            GameObject newItem = Instantiate(items[randomItemIndex], spawnPoint.position, Quaternion.identity);
            // Takes the prefab's name so the copy has no "(Clone)" suffix.
            newItem.name = items[randomItemIndex].name;
        }
    }

    // Корутин для спавна предмета спустя время, параметры: позиция спавна
    IEnumerator Respawn(Vector3 position)
    {
        yield return new WaitForSeconds(respawnTime);
        int randomItemIndex = Random.Range(0, items.Length);
        GameObject newItem = Instantiate(items[randomItemIndex], position, Quaternion.identity);
        newItem.name = items[randomItemIndex].name;
    }

    // Функция, которую вызывает предмет, когда он был поднят
    public void ItemPicked(Vector3 position)
    {
        // Проверка, принадлежит ли точка спауна этого спавнера
        foreach (Transform spawnPoint in spawnPoints)
        {
            // Within 0.1 units counts as this spawner's point; only the first match starts a
            // respawn.
            if (Vector3.Distance(position, spawnPoint.position) < 0.1f) // Погрешность для сравнения позиций
            {
                // After respawnTime seconds a new random item appears at the exact pickup
                // position.
                StartCoroutine(Respawn(position));
                break;
            }
        }
    }
}
