/*
 * Pairs the item names a cauldron must hold with the prefab a match yields.
 */
using UnityEngine;

[System.Serializable]
public class Recipe
{
    public string[] requiredItems; // itemName нужных предметов
    public GameObject resultItemPrefab;
}
