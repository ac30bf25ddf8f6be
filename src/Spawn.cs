/*
 * Drops this UI item's world prefab half a unit below the player's position.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public GameObject item;
    Transform player;

    private void Start()
    {
        // Requires an object tagged Player when Start runs.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void SpawnDroppedItem()
    {
        Vector2 playerPosition = new Vector2(player.position.x, player.position.y-0.5f);
        Instantiate(item, playerPosition, Quaternion.identity);
    }
}
