// The host's part, not the game's: it builds the one scene as Unity's scene load would, with the
// wiring a scene sets in its inspector, and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The constructor has to run before any Run call. It clears the engine's static scene first, so a
/// new Host replaces every object of an earlier one. It ends with one frame, so each Awake and
/// Start has already run when it returns.
/// </summary>
public class Host
{
    /// <summary>
    /// Kept so that walk can move the player directly. NPC finds the same object again through its
    /// "Player" tag.
    /// </summary>
    readonly GameObject player;

    public Host()
    {
        // With the invariant culture, float.Parse in Run reads "4.9" with a dot, and Show prints
        // dots, on any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Drops every object, routine and pending destroy left by an earlier Host, and sets
        // timeScale back to 1. The tests depend on this because each test builds its own Host.
        Engine.Clear();

        // The collider makes the player take part in the engine's overlap checks. Walking onto a
        // collider-bearing item or spawn is what triggers a pickup.
        player = Make("Player", tag: "Player", collider: true);
        var inventory = player.AddComponent<Inventory>();
        // Both arrays have length 4 to match the four slots the loop below creates. The loop
        // stores each slot's object into inventory.slots.
        inventory.slots = new GameObject[4];
        inventory.isFull = new bool[4];

        var camera = Make("Main Camera");
        // The z of -10 is kept while the camera follows. The tests expect (3, 2, -10) after "walk
        // 3 2".
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().followTransform = player.transform;

        var sounds = Make("Sounds");
        sounds.AddComponent<AudioSource>();
        // Sounds plays clips by index, so the order matters: 0 is pickup, 1 is open, 4 is close.
        // The clip names are what the log shows, for example "Sounds audio: plays pickup".
        sounds.AddComponent<Sounds>().sounds = new[] { "pickup", "open", "clip2", "clip3", "close" }.Select(n => new AudioClip { name = n }).ToArray();

        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        // Pressing InventoryButton calls Inventory.Chest. The tests show that the first press
        // plays "open" and reveals Slot0, and the second press plays "close" and hides it.
        Wire(Make("InventoryButton", parent: canvas), inventory.Chest);
        // The group starts inactive, so GameObject.Find cannot see its slots until the panel is
        // shown.
        inventory.inventorygroup = Make("InventoryGroup", parent: canvas, active: false);
        // The tests expect this object to have no children after a mix.
        Make("Dragged", parent: canvas);
        // The group starts hidden. Clicking the chest shows it and pressing CloseChest hides it
        // again.
        var chestGroup = Make("ChestGroup", parent: canvas, active: false);

        var chestObject = Make("Chest", -3, 0, tag: "Chest", collider: true);
        var chest = chestObject.AddComponent<Chest>();
        chest.isFull = new bool[4];
        chest.slots = new GameObject[4];
        chest.group = chestGroup;
        chestObject.AddComponent<ChestOpener>().chest = chest;
        chestObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "chest" };
        var highlight = chestObject.AddComponent<HighlightOnMouseOver>();
        highlight.highlightedSprite = new Sprite { name = "chest-highlighted" };

        // Each index i builds an inventory slot and a chest slot that share the same i. Each one
        // is registered in its owner's slots array, and its button is wired to its own DropItem,
        // so "press Slot0" drops whatever slot 0 holds.
        for (int i = 0; i < 4; i++)
        {
            var slot = Make("Slot" + i, parent: inventory.inventorygroup).AddComponent<Slot>();
            slot.i = i;
            // The assignment inside the call both stores the slot object in inventory.slots[i] and
            // gives it a button.
            Wire(inventory.slots[i] = slot.gameObject, slot.DropItem);
            var chestSlot = Make("ChestSlot" + i, parent: chestGroup).AddComponent<ChestSlot>();
            chestSlot.i = i;
            Wire(chest.slots[i] = chestSlot.gameObject, chestSlot.DropItem);
        }
        // Button listeners run in the order they were added. ChestOff runs first, then
        // highlight.OnExit, so closing the chest also puts its plain sprite back.
        Wire(Make("CloseChest", parent: chestGroup), chest.ChestOff, highlight.OnExit);

        var box = Make("DialogueBox", parent: canvas, active: false);
        var manager = Make("DialogueManager").AddComponent<DialogueManager>();
        manager.nameText = Make("NameText", parent: box).AddComponent<TextMeshProUGUI>();
        manager.dialogueText = Make("DialogueText", parent: box).AddComponent<TextMeshProUGUI>();
        manager.DialogueBox = box;
        manager.DialogueNext = Make("DialogueNext", parent: canvas, active: false);
        // Each press of DialogueNext advances the dialogue manager by one sentence.
        Wire(manager.DialogueNext, manager.DisplayNextSentence);

        var herb = Item("Herb");
        var mushroom = Item("Mushroom");
        var potion = Item("Potion");

        var cauldronObject = Make("Cauldron", 5, 3, tag: "Cauldron", collider: true);
        var cauldron = cauldronObject.AddComponent<Cauldron>();
        // One recipe: a Herb and a Mushroom in the cauldron give a copy of the Potion prefab.
        cauldron.recipes = new List<Recipe> { new Recipe { requiredItems = new[] { "Herb", "Mushroom" }, resultItemPrefab = potion } };
        cauldron.animator = Make("MixEffect", parent: cauldronObject).AddComponent<Animator>();
        // The cauldron has two animators: one on the MixEffect child and one on the cauldron
        // object itself. The tests read the log lines of the second one ("Cauldron animator:
        // ...").
        cauldron.animator2 = cauldronObject.AddComponent<Animator>();
        // MixButton is a world object with a collider that is reached through "click"
        // (OnMouseDown), not a UI Button.
        Make("MixButton", 7, 3, collider: true).AddComponent<MixButton>();

        // The spawn points are children of a spawner at the origin, so their given positions are
        // also their world positions. Herbs appear at (2, 0) and (2, -2); mushrooms appear at (-2,
        // -2).
        Spawner("HerbSpawner", herb, ("Point0", 2, 0), ("Point1", 2, -2));
        Spawner("MushroomSpawner", mushroom, ("Point2", -2, -2));

        var npcObject = Make("NPC", 10, 0, collider: true);
        var npc = npcObject.AddComponent<NPC>();
        npc.npcName = "Hermit";
        npc.sentences = new[] { "Fog has closed the bridge.", "Bring me a potion and I will clear it." };
        npc.requiredItem = "Potion";
        npc.dialogueManager = manager;
        var icon = npcObject.AddComponent<DialogueIcon>();
        icon.player = player.transform;
        icon.dialogueIcon = Make("DialogueIcon", parent: npcObject, active: false);
        icon.dialogueButton = Make("DialogueButton", parent: canvas, active: false);
        // The dialogue button starts hidden; DialogueIcon works with the player's transform.
        // Pressing the button calls npc.Talk.
        Wire(icon.dialogueButton, npc.Talk);

        var controller = Make("Controller").AddComponent<Controller>();
        controller.npc = npc;
        // Fog and Bridge stand on the same spot. The controller hides the one and shows the other
        // once the NPC has taken its item.
        controller.objectsToDisable = new[] { Make("Fog", 13, 0) };
        controller.objectsToEnable = new[] { Make("Bridge", 13, 0, active: false) };

        // Marked as a prefab, so it is never active in the scene. Only copies of it appear. The
        // tests find the copy under Canvas as "BookPanel(Clone)".
        var bookPanel = Make("BookPanel", prefab: true);
        Make("Close", parent: bookPanel).AddComponent<Button>();
        Make("Book", -3, 3, collider: true).AddComponent<Opener>().groupPrefab = bookPanel;

        // This first frame runs every Awake and Start. That is why the spawners' first items
        // already lie at their points when the constructor returns.
        Engine.Frame();
    }

    /// <summary>
    /// With parent null the object becomes a root. A root marked as a prefab is never
    /// activeInHierarchy, so Find and the frame loop skip it along with all its children.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged",
        bool active = true, bool collider = false, bool prefab = false)
    {
        var g = new GameObject(name) { tag = tag, prefab = prefab };
        // SetParent keeps the world position. The local position is therefore assigned afterwards,
        // which makes x and y relative to the parent. Example: Point0 at (2, 0) under HerbSpawner
        // at (0, 0) ends up at world (2, 0).
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector2(x, y);
        // An inactive object also hides every child. Slot0 cannot be found while InventoryGroup is
        // off.
        g.SetActive(active);
        if (collider) g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>
    /// Adds a new Button on each call. Its onClick runs the listeners in the order given here, once
    /// per press or Invoke.
    /// </summary>
    static void Wire(GameObject g, params UnityAction[] listeners)
    {
        var button = g.AddComponent<Button>();
        foreach (var listener in listeners) button.onClick.AddListener(listener);
    }

    // A world item and the button the inventory shows for it, both prefabs.
    static GameObject Item(string name)
    {
        // The world prefab and the inventory-button prefab refer to each other. Item.itemPrefab
        // and Spawn.item point at the world object, and PickUp.slotButton points at the button.
        // The world prefab is returned because it is what the spawners copy. Its sprite name is
        // the item name in lower case, for example "herb".
        var world = Make(name, collider: true, prefab: true);
        world.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name.ToLowerInvariant() };
        var button = Make(name + "Button", prefab: true);
        var item = button.AddComponent<Item>();
        item.itemName = name;
        item.itemPrefab = world;
        button.AddComponent<DraggableItem>();
        button.AddComponent<CanvasGroup>();
        button.AddComponent<Spawn>().item = world;
        world.AddComponent<PickUp>().slotButton = button;
        return world;
    }

    static void Spawner(string name, GameObject item, params (string name, float x, float y)[] points)
    {
        // A respawn time of 5 matches the tests: a picked-up herb is still gone after 4.9 seconds
        // and back after 5.1.
        var spawner = Make(name).AddComponent<RandomItemSpawn>();
        spawner.items = new[] { item };
        spawner.respawnTime = 5;
        spawner.spawnPoints = points.Select(p => Make(p.name, p.x, p.y, parent: spawner.gameObject).transform).ToList();
    }

    /// <summary>Plays one typed command, then one frame; false for quit.</summary>
    public bool Run(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless. An empty line gives a null
        // command. Null matches no branch, so it prints "Unknown command: " and still runs a
        // frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.FirstOrDefault();
        if (command == "quit")
            return false;
        // For object commands, every later word is looked up as the name of an active object. If
        // no names are given or any lookup fails, only the message is printed and the command
        // itself does nothing.
        var named = command is "click" or "hover" or "leave" or "press" or "drag" ? words.Skip(1).Select(GameObject.Find).ToArray() : null;
        if (named != null && (named.Length == 0 || named.Contains(null)))
            Console.WriteLine("No active object named: " + string.Join(" ", words.Skip(1)));
        else if (command == "walk")
            player.transform.position = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
        else if (command == "wait")
            for (int i = 0; i < 50 * float.Parse(words[1]); i++) Engine.Frame();
        else if (command == "click")
        {
            // The mouse is placed on the object's world position first. The camera's
            // ScreenToWorldPoint returns its input unchanged, so any script that reads
            // Input.mousePosition sees the click on this object.
            Input.mousePosition = named[0].transform.position;
            named[0].SendMessage("OnMouseDown");
        }
        else if (command == "hover")
            named[0].SendMessage("OnMouseEnter");
        else if (command == "leave")
            named[0].SendMessage("OnMouseExit");
        else if (command == "press")
            named[0].GetComponent<Button>().onClick.Invoke();
        else if (command == "drag")
            Drag(named[0], named[1]);
        else if (command == "show")
            foreach (var root in Engine.objects.Where(g => g.activeInHierarchy && g.transform.parent is null)) Show(root.transform, "");
        else
            Console.WriteLine("Unknown command: " + line);
        // Every command except quit ends with one frame, including unknown and failed lookups. If
        // the command throws, this frame is skipped.
        Engine.Frame();
        return true;
    }

    static void Drag(GameObject slot, GameObject target)
    {
        // Only the slot's first child is used. The cast goes through Transform's own enumeration
        // of its children.
        var item = slot.transform.Cast<Transform>().FirstOrDefault()?.GetComponent<DraggableItem>();
        if (item == null)
        {
            Console.WriteLine(slot.name + " holds no item");
            return;
        }
        // pointerEnter stays empty through OnBeginDrag and OnDrag. Only OnEndDrag sees the target,
        // with the mouse already moved onto it.
        var eventData = new PointerEventData();
        item.OnBeginDrag(eventData);
        Input.mousePosition = target.transform.position;
        item.OnDrag(eventData);
        eventData.pointerEnter = target;
        item.OnEndDrag(eventData);
    }

    static void Show(Transform t, string indent)
    {
        var p = t.position;
        var sprite = t.GetComponent<SpriteRenderer>()?.sprite.name;
        var text = t.GetComponent<TextMeshProUGUI>()?.text;
        // One line per object, for example: Chest -3,0 sprite chest. Text components add the
        // quoted text.
        Console.WriteLine($"{indent}{t.gameObject.name} {p.x},{p.y}{(sprite == null ? "" : " sprite " + sprite)}{(text == null ? "" : $" \"{text}\"")}");
        foreach (Transform child in t)
            if (child.gameObject.activeInHierarchy) Show(child, indent + "  ");
    }

    public static void Main()
    {
        var host = new Host();
        // Reads lines until end of input or "quit". An exception from one command is printed and
        // the loop goes on with the next line.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                if (!host.Run(line)) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot play \"" + line + "\": " + e.Message);
            }
        }
    }
}
