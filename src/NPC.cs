/*
 * Starts this NPC's dialogue when Talk runs. It then searches the player's inventory slots in
 * order and destroys the first child item whose itemName equals requiredItem, firing OnItemRemoved
 * once. Without that item it only talks. Destroy is deferred to the end of the frame.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public string npcName;
    public string[] sentences;
    public string requiredItem; // itemName предмета, который просит NPC
    public DialogueManager dialogueManager;

    public event System.Action OnItemRemoved;

    Inventory inventory;

    void Start()
    {
        // Needs an active object tagged "Player" that has an Inventory when Start runs; otherwise
        // GetComponent fails on null.
        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>();
    }

    // Вызывается кнопкой диалога
    public void Talk()
    {
        dialogueManager.StartDialogue(npcName, sentences);

        foreach (GameObject slot in inventory.slots)
        {
            foreach (Transform child in slot.transform)
            {
                Item item = child.GetComponent<Item>();
                if (item != null && item.itemName == requiredItem)
                {
                    Destroy(child.gameObject);
                    OnItemRemoved?.Invoke();
                    return;
                }
            }
        }
    }
}
