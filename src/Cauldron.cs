/*
 * Collects items dropped into the cauldron and, when mixed, turns a matching set into a recipe
 * result or hands the items back. DraggableItem calls AddItem on drop and MixButton calls
 * MixItems. CheckRecipe compares the collected names with each recipe in list order, so the first
 * match wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Cauldron : MonoBehaviour
{
    /// <summary>
    /// Items added since the last mix; every MixItems call clears it, matched or not.
    /// </summary>
    private List<Item> addedItems = new List<Item>();
    public List<Recipe> recipes;
    public Animator animator; //прикладный
    public Animator animator2; //для котла

    public void AddItem(Item item)
    {
        addedItems.Add(item);
    }

    public void RemoveItem(Item item)
    {
        if (addedItems.Contains(item))
        {
            addedItems.Remove(item);
        }
    }
    
    public void MixItems()
    {
        bool recipeFound = false;

        foreach (var recipe in recipes)
        {
            if (CheckRecipe(recipe))
            {
                // Создаем предмет-результат в позиции котла
                Vector2 spawnPosition = (Vector2)transform.position + Vector2.down;
                Instantiate(recipe.resultItemPrefab, spawnPosition, Quaternion.identity);
                if (addedItems.Count > 0)
                {
                    animator.SetTrigger("MixItem");
                    animator2.SetTrigger("Mix");
                }

                recipeFound = true;

                // Уничтожаем предметы, которые были смешаны
                foreach (var item in addedItems)
                {
                    if (item != null)
                    {
                        item.gameObject.SetActive(true);
                        Destroy(item.gameObject);
                    }
                }
                addedItems.Clear();
                break;
            }
        }

        // Если рецепт не найден или рецепт не сработал, вернуть предметы в позиции котла
        if (!recipeFound)
        {
            // With no match, each item comes back as a fresh copy of its itemPrefab below the
            // cauldron, and the dragged original is destroyed.
            foreach (var item in addedItems)
            {
                if (item != null)
                {
                    item.gameObject.SetActive(true);
                    Vector2 spawnPosition = (Vector2)transform.position + Vector2.down;
                    Instantiate(item.itemPrefab, spawnPosition, Quaternion.identity);
                    Destroy(item.gameObject);
                }
            }
            addedItems.Clear();
        }
    }

    /// <summary>
    /// Compares the names as multisets: both lists are sorted, so order does not matter but counts
    /// do. Added Water, Herb matches required Herb, Water; Herb, Herb, Water does not.
    /// </summary>
    private bool CheckRecipe(Recipe recipe)
    {
        var itemNames = addedItems.Select(item => item.itemName).OrderBy(name => name);
        var recipeItems = recipe.requiredItems.OrderBy(name => name);

        return itemNames.SequenceEqual(recipeItems);
    }
}
