/*
 * Holds the name that Cauldron matches recipes by and the prefab it returns when no recipe fits.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public string itemName;
    public GameObject itemPrefab;

    public void Update()
    {
       RemoveCloneSuffix(itemName);
    }

    /// <summary>
    /// Returns a new string; the string passed in is left as it was.
    /// </summary>
    private string RemoveCloneSuffix(string itemName)
    {
        return itemName.Replace("(Clone)", "");
    }
}
