using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Host host = new Host();

    static Item Put(Cauldron cauldron, string name)
    {
        var item = new GameObject(name).AddComponent<Item>();
        item.itemName = name;
        cauldron.AddItem(item);
        return item;
    }

    [Fact]
    public void CauldronMixesRecipeIntoItsResult()
    {
        var cauldron = Object.FindObjectOfType<Cauldron>();
        var items = new[] { Put(cauldron, "Herb"), Put(cauldron, "Mushroom") };
        cauldron.MixItems();
        host.Run("show");
        Assert.Equal(new Vector2(5, 2), (Vector2)GameObject.Find("Potion(Clone)").transform.position);
        Assert.All(items, item => Assert.True(item == null));
    }
}
