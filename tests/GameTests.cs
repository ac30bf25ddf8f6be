/*
 * Plays typed commands against the example scene and checks objects, positions, sprites, texts and
 * the printed log. xUnit makes a new instance per test, so each test gets a fresh Host, whose
 * constructor clears the static engine. Console output is captured, so Play returns everything
 * printed so far. Parallel runs are turned off because the engine's scene, Time.timeScale and
 * Console are all static and shared. The helpers read the scene through active-object lookups
 * only.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene and plays typed commands, as the program does.
public class GameTests
{
    /// <summary>
    /// Herb at (2, 0) goes to slot 0 and the mushroom at (-2, -2) to slot 1. With the panel open,
    /// both are dragged into the cauldron.
    /// </summary>
    static readonly string[] Gather = { "walk 2 0", "walk -2 -2", "press InventoryButton", "drag Slot1 Cauldron", "drag Slot0 Cauldron" };
    /// <summary>
    /// Field initializers run before the constructor body, so the Host's first frame prints to the
    /// old console writer. Only later output is captured.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly Host host = new Host();

    public GameTests() => Console.SetOut(output);

    string Play(params string[] lines)
    {
        foreach (var line in lines) host.Run(line);
        // Returns the whole capture, not only these lines. Contains checks therefore also see
        // output from earlier Play calls in the same test.
        return output.ToString();
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static Inventory Inventory => Object.FindObjectOfType<Inventory>();
    static Cauldron Cauldron => Object.FindObjectOfType<Cauldron>();
    static string ChestSprite => Find("Chest").GetComponent<SpriteRenderer>().sprite.name;
    static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    static string[] Items(int slot) => Inventory.slots[slot].transform.Cast<Transform>().Select(t => t.gameObject.name).ToArray();
    /// <summary>
    /// Compares world positions for exact equality. It includes spawn points and lists names in
    /// Engine.objects order.
    /// </summary>
    static string[] At(float x, float y) =>
        Engine.objects.Where(g => g.activeInHierarchy && g.transform.position.x == x && g.transform.position.y == y).Select(g => g.name).ToArray();

    [Fact]
    public void CameraFollowsThePlayerKeepingItsDepth()
    {
        Play("walk 3 2");
        Assert.Equal(new Vector3(3, 2, -10), Find("Main Camera").transform.position);
    }

    [Fact]
    public void ItemsSpawnAndOnlyTheOwningSpawnerRespawnsAfterRespawnTime()
    {
        Assert.Equal(new[] { "Point1", "Herb" }, At(2, -2));
        Assert.Equal(new[] { "Point2", "Mushroom" }, At(-2, -2));
        // The first walk picks up the herb at Point0 and the second leaves the spot. After 4.9 of
        // the 5 seconds nothing has respawned. The extra 0.2 s passes the respawn time, and only
        // the herb spawner refills.
        Play("walk 2 0", "walk 0 0", "wait 4.9");
        Assert.Equal(new[] { "Point0" }, At(2, 0));
        Play("wait 0.2");
        Assert.Equal(new[] { "Point0", "Herb" }, At(2, 0));
    }

    [Fact]
    public void WalkingOntoAnItemPicksItUpIntoTheFirstFreeSlot()
    {
        Assert.Contains("plays pickup", Play("walk 2 0"));
        Assert.Equal(new[] { "HerbButton(Clone)" }, Items(0));
        Assert.True(Inventory.isFull[0]);
        Assert.DoesNotContain("Herb", At(2, 0));
    }

    [Fact]
    public void FullInventoryLeavesTheItemLyingSilently()
    {
        // Puts a plain child in each of the four slots but leaves isFull untouched. The pickup
        // sound must still be absent.
        foreach (var slot in Inventory.slots) new GameObject("Stone").transform.SetParent(slot.transform);
        Assert.DoesNotContain("plays pickup", Play("walk 2 0"));
        Assert.Contains("Herb", At(2, 0));
    }

    [Fact]
    public void InventoryButtonOpensAndClosesThePanel()
    {
        Assert.Contains("plays open", Play("press InventoryButton"));
        Assert.NotNull(Find("Slot0"));
        Assert.Contains("plays close", Play("press InventoryButton"));
        Assert.Null(Find("Slot0"));
    }

    [Fact]
    public void DropButtonDropsTheItemHalfAUnitBelowThePlayer()
    {
        // The player stands at (3, 2), so the drop lands at (3, 1.5). The extra wait gives one
        // more frame.
        Assert.Contains("plays close", Play("walk 2 0", "walk 3 2", "press InventoryButton", "press Slot0", "wait 0.02"));
        Assert.Contains("Herb(Clone)", At(3, 1.5f));
        Assert.Empty(Items(0));
        Assert.False(Inventory.isFull[0]);
    }

    [Fact]
    public void ChestOpensPausedTakesAnItemAndDropsItFromItsSlot()
    {
        // Clicking the chest shows ChestGroup and sets timeScale to 0. The item dropped from
        // ChestSlot0 lands half a unit below the player at (2, 0).
        Play("walk 2 0", "press InventoryButton", "click Chest");
        Assert.NotNull(Find("ChestGroup"));
        Assert.Equal(0, Time.timeScale);
        Play("drag Slot0 ChestSlot0", "press ChestSlot0", "press CloseChest");
        Assert.Contains("Herb(Clone)", At(2, -0.5f));
        Assert.Null(Find("ChestGroup"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DraggingMovesToAFreeSlotReturnsFromAnOccupiedOneAndFillsTheCauldron()
    {
        // Moving the herb into empty Slot2 succeeds. Moving the mushroom into the now-full Slot2
        // sends it back to Slot1.
        Play("walk 2 0", "walk -2 -2", "press InventoryButton", "drag Slot0 Slot2", "drag Slot1 Slot2");
        Assert.Equal(new[] { "HerbButton(Clone)" }, Items(2));
        Assert.Equal(new[] { "MushroomButton(Clone)" }, Items(1));
        var log = Play("drag Slot1 Cauldron");
        Assert.Empty(Items(1));
        Assert.Null(Find("MushroomButton(Clone)"));
        Assert.Matches("Cauldron animator: plays Active\\s+Cauldron animator: plays Idle", log);
    }

    [Fact]
    public void MixButtonTurnsItemsInAnyOrderIntoTheRecipesResult()
    {
        Play(Gather);
        Play("click MixButton");
        // The cauldron sits at (5, 3), so the result appears one unit below it at (5, 2).
        Assert.Equal(new[] { "Potion(Clone)" }, At(5, 2));
        Assert.Equal(0, Find("Dragged").transform.childCount);
    }

    [Fact]
    public void RecipeNeedingTwoOfANameDoesNotMatchOneAndEachItemComesBack()
    {
        Cauldron.recipes[0].requiredItems = new[] { "Herb", "Herb", "Mushroom" };
        Play(Gather);
        Play("click MixButton");
        // The recipe wants two herbs, so it fails. Both ingredients come back at (5, 2), with the
        // mushroom listed first.
        Assert.Equal(new[] { "Mushroom(Clone)", "Herb(Clone)" }, At(5, 2));
        Assert.Equal(0, Find("Dragged").transform.childCount);
    }

    [Fact]
    public void RecipeWithNoItemsMatchesAnEmptyCauldron()
    {
        Cauldron.recipes[0].requiredItems = new string[0];
        Play("click MixButton");
        Assert.Equal(new[] { "Potion(Clone)" }, At(5, 2));
    }

    [Fact]
    public void RemovedItemTakesNoPartInTheMix()
    {
        Cauldron.recipes[0].requiredItems = new[] { "Herb" };
        Play(Gather);
        // The mushroom is taken out by hand, so only the herb is left to match the one-item
        // recipe.
        Cauldron.RemoveItem(Engine.objects.Single(g => g.name == "MushroomButton(Clone)").GetComponent<Item>());
        Play("click MixButton");
        Assert.Equal(new[] { "Potion(Clone)" }, At(5, 2));
    }

    [Fact]
    public void NearTheNpcItsDialogueStepsThroughTheSentences()
    {
        // (8, 0) is close enough to the NPC at (10, 0) for the icon to show; (0, 0) is far enough
        // for it and the button to hide.
        Play("walk 8 0");
        Assert.NotNull(Find("DialogueIcon"));
        var npc = Object.FindObjectOfType<NPC>();
        Play("press DialogueButton");
        Assert.Equal(npc.npcName, Text("NameText"));
        Assert.Equal(npc.sentences[0], Text("DialogueText"));
        Play("press DialogueNext");
        Assert.Equal(npc.sentences[1], Text("DialogueText"));
        Play("press DialogueNext");
        Assert.Null(Find("DialogueBox"));
        Play("walk 0 0");
        Assert.Null(Find("DialogueIcon"));
        Assert.Null(Find("DialogueButton"));
    }

    [Fact]
    public void NewDialogueReplacesUnreadLines()
    {
        // The second press restarts the dialogue. Two Next presses then run past both sentences,
        // and the box closes.
        Play("walk 9 0", "press DialogueButton", "press DialogueButton", "press DialogueNext", "press DialogueNext");
        Assert.Null(Find("DialogueBox"));
    }

    [Fact]
    public void NpcTakesTheAskedItemAndTheFogDisperses()
    {
        Play(Gather);
        // The potion lies at (5, 2), so walking there picks it up into the emptied slot 0. The
        // wait gives the deferred destroy and the fog change a frame to happen.
        Play("click MixButton", "walk 5 2", "walk 9 0", "press DialogueButton", "wait 0.02");
        Assert.Empty(Items(0));
        Assert.Null(Find("Fog"));
        Assert.NotNull(Find("Bridge"));
    }

    [Fact]
    public void WithoutTheAskedItemTheFogStays()
    {
        // A herb is not the item asked for, so it stays in slot 0.
        Play("walk 2 0", "walk 9 0", "press DialogueButton", "wait 0.02");
        Assert.Single(Items(0));
        Assert.NotNull(Find("Fog"));
        Assert.Null(Find("Bridge"));
    }

    [Fact]
    public void HoveringTheChestHighlightsItAndItsCloseButtonRestoresTheSprite()
    {
        Play("hover Chest");
        Assert.Equal("chest-highlighted", ChestSprite);
        Play("leave Chest");
        Assert.Equal("chest", ChestSprite);
        Play("hover Chest", "click Chest", "press CloseChest");
        Assert.Equal("chest", ChestSprite);
    }

    [Fact]
    public void PausedChestStopsHighlightsAndRespawnsUntilItCloses()
    {
        // While the chest is open, time is frozen, because the engine advances by 0.02 ×
        // timeScale. Hovering gives no highlight, and 6 seconds bring no respawn until CloseChest
        // restarts time.
        Play("walk 2 0", "walk 0 0", "click Chest", "hover Chest", "wait 6");
        Assert.Equal("chest", ChestSprite);
        Assert.Equal(new[] { "Point0" }, At(2, 0));
        Play("press CloseChest", "wait 5.1", "hover Chest");
        Assert.Equal("chest-highlighted", ChestSprite);
        Assert.Equal(new[] { "Point0", "Herb" }, At(2, 0));
    }

    [Fact]
    public void BookOpensOnePanelThatASecondClickOrItsCloseButtonCloses()
    {
        // The book's panel is copied under Canvas. A second click removes it, and so does the
        // copy's Close button.
        Assert.Contains("plays open", Play("click Book"));
        Assert.Equal("Canvas", Find("BookPanel(Clone)").transform.parent.gameObject.name);
        Play("click Book");
        Assert.Null(Find("BookPanel(Clone)"));
        Play("click Book", "press Close");
        Assert.Null(Find("BookPanel(Clone)"));
    }
}
