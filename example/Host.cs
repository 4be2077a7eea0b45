// The start: the host's part of the engine. It builds the game and shop scenes, drives the frame loop, and runs
// commands from standard input, printing what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds the hand-built scene and turns each text command into calls on it; the constructor fills
/// every reference that Command later reads.
/// </summary>
public class Host
{
    public SceneDataHolder holder;
    public KillfeedMgr killfeed;
    public Joystick joystick;
    public SpaceshipController player, remote;
    public PickupItem[] pickups;
    public SkinShopManager shop;

    /// <summary>
    /// The engine, preferences, metal, bought skins and both boost events are reset before anything
    /// is created, so a second Host in one process starts from the same state as the first.
    /// </summary>
    public Host(string username) {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        DBmanager.Metal = 0;
        DBmanager.SkinsPurchased.Clear();
        // Fresh events drop any listeners added by an earlier Host.
        SceneData.OnBoostDown = new UnityEvent();
        SceneData.OnBoostUp = new UnityEvent();
        // Set before any script is added, because AddComponent sends Awake at once, so a script
        // that reads the name there already finds it.
        PlayerPrefs.SetString("username", username);

        holder = Add<SceneDataHolder>("SceneDataHolder");
        holder.deadScreen = new GameObject("DeadScreen");
        holder.deadScreen.SetActive(false);
        holder.boostBtn = Add<EventTrigger>("BoostButton");
        // Hidden at start, and while it is hidden the boost and unboost commands do nothing.
        holder.boostBtn.gameObject.SetActive(false);
        holder.timerTxt = Add<TMP_Text>("TimerText");
        Add<MinigameManager>("MinigameManager");
        killfeed = Add<KillfeedMgr>("Killfeed");
        killfeed.feedTxt = Add<TMP_Text>("KillfeedText", killfeed);
        // The camera sits at z -10; CameraFollower keeps that z and does not move the camera until
        // SetTarget is called.
        Add<CameraFollower>("Camera").transform.position = new Vector3(0, 0, -10);
        joystick = Add<Joystick>("Joystick");
        // The joy command measures its offset from this point, so with the default radius of 50,
        // joy 25 0 gives input (0.5, 0).
        joystick.transform.position = new Vector3(100, 100);

        player = Ship("Player", new Vector3(0, 0), 0);
        player.isLocalPlayer = true;
        player.showDebugHUD = true;
        // A z angle of -90 turns Vector3.up to (1, 0, 0), so the remote ship starts facing +x,
        // while the player, at 0, faces +y.
        remote = Ship("RemotePlayer", new Vector3(-3.5f, 8), -90);
        remote.pname = "Remote";
        pickups = new[] {
            Pickup(PickupItem.PickupType.Star, 0, 3),
            Pickup(PickupItem.PickupType.Moon, 0, 6),
            Pickup(PickupItem.PickupType.Star, 3, 8)
        };

        shop = Add<SkinShopManager>("SkinShop");
        shop.gameObject.SetActive(false);
        // Read from the build output folder; a missing file or bad JSON throws out of the
        // constructor, before Main's loop and its catch.
        shop.skinsData = JsonConvert.DeserializeObject<SkinsData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SkinsData.json")));
        shop.metalsTxt = Add<TMP_Text>("MetalText", shop);
        shop.listItemsParent = new GameObject("List").transform;
        shop.listItemsParent.SetParent(shop.transform);
        GameObject prefabs = new GameObject("Prefabs");
        // The template lives under this inactive object, so Awake and Start never reach it; copies
        // made with Instantiate are awoken once they sit under an active parent.
        prefabs.SetActive(false);
        SkinShopItem item = Add<SkinShopItem>("SkinShopItem", prefabs.transform);
        item.backgroundImg = item.gameObject.AddComponent<Image>();
        item.spaceshipImg = Add<Image>("SpaceshipImage", item);
        item.nameTxt = Add<TMP_Text>("NameText", item);
        item.buyBtn = Add<Button>("BuyButton", item);
        // The price label is a child of the buy button and is kept in no field.
        Add<TMP_Text>("PriceText", item.buyBtn);
        item.equipBtn = Add<Button>("EquipButton", item);
        item.equippedIndicator = Add<Image>("EquippedIndicator", item).gameObject;
        shop.listItemPrefab = item.gameObject;
    }

    /// <summary>
    /// Parents the new object before adding the component, because AddComponent sends Awake only to
    /// an object that is active in the hierarchy; under an inactive parent the component stays
    /// unawoken.
    /// </summary>
    static T Add<T>(string name, Component parent = null) where T : Component, new() {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject.AddComponent<T>();
    }

    SpaceshipController Ship(string name, Vector3 position, float heading) {
        SpaceshipController ship = Add<SpaceshipController>(name);
        ship.transform.position = position;
        ship.transform.rotation = Quaternion.Euler(new Vector3(0, 0, heading));
        ship.body = ship.transform;
        ship.pnameTxt = Add<Text>("NameText", ship);
        ship.trailMgr = ship.gameObject.AddComponent<TrailMgr>();
        ship.trailMgr.trail = ship.gameObject.AddComponent<TrailRenderer>();
        // One second of trail, which at 0.02 s per frame keeps roughly the last 50 frames of
        // points.
        ship.trailMgr.trail.time = ship.trailTime = 1;
        ship.gameObject.AddComponent<NetworkTrail>();
        // Gives Physics2D.OverlapCircle something to find at the ship's position, which is how
        // trail points detect a ship.
        ship.gameObject.AddComponent<Collider2D>();
        ship.gameObject.AddComponent<PositionUnitTest>();
        return ship;
    }

    PickupItem Pickup(PickupItem.PickupType type, float x, float y) {
        // The name joins the enum name with Pickup, e.g. StarPickup.
        PickupItem pickup = Add<PickupItem>(type + "Pickup");
        pickup.type = type;
        pickup.transform.position = new Vector3(x, y);
        return pickup;
    }

    /// <summary>
    /// Finds a listed shop item by its object name, checking each child under the list in turn;
    /// gives null when none matches.
    /// </summary>
    public SkinShopItem ShopItem(string name) {
        return Enumerable.Range(0, shop.listItemsParent.childCount)
            .Select(i => shop.listItemsParent.GetChild(i).GetComponent<SkinShopItem>())
            .FirstOrDefault(item => item.name == name);
    }

    // Runs one command; false once the game should quit.
    public bool Command(string line) {
        // Repeated spaces give no empty words; an empty line gives no words at all, so the switch
        // sees null and reports an unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses a word only when called, using the invariant culture, so 0.5 reads the same in
        // every locale; bad text throws FormatException and a missing word throws
        // IndexOutOfRangeException, and Main catches both.
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault()) {
            case "joy":
                // The touch lands at the joystick's position plus the two numbers, and input ends
                // up as that offset over the radius, clamped to length 1, so joy 100 0 gives (1,
                // 0).
                var touch = new PointerEventData { position = joystick.transform.position + new Vector3(number(1), number(2)) };
                joystick.OnPointerDown(touch);
                joystick.OnDrag(touch);
                break;
            case "release":
                joystick.OnPointerUp(new PointerEventData());
                break;
            case "boost":
                if (holder.boostBtn.gameObject.activeSelf) holder.OnBoostDown();
                break;
            case "unboost":
                if (holder.boostBtn.gameObject.activeSelf) holder.OnBoostUp();
                break;
            case "key":
                // The press lasts only until the end of the next frame, when Frame clears it, so
                // it needs a run to take effect; only a KeyCode name matches, and F is the only
                // one.
                Input.Press(words[1]);
                break;
            case "remote":
                remote.joyInput = new Vector2(number(1), number(2));
                break;
            case "run":
                // The count is parsed again on each pass and fractions round up: run 2.5 runs
                // three frames, and run 50 is one second of game time at 0.02 s a frame.
                for (int i = 0; i < number(1); i++) Engine.Frame();
                break;
            case "state":
                foreach (SpaceshipController ship in new[] { player, remote }) {
                    Console.WriteLine($"{ship.pname}: position {ship.transform.position}, heading {ship.transform.rotation * Vector3.up}, scale {ship.scaleMultiplier:F2}, "
                        + $"speed {ship.speed:F2}, score {ship.Scores}, trail {ship.trailMgr.trail.time:F2}s{(ship.dead ? ", dead" : "")}");
                }
                Console.WriteLine($"metal {DBmanager.Metal}, timer {holder.timerTxt.text}, boost button {Shown(holder.boostBtn.gameObject)}, dead screen {Shown(holder.deadScreen)}");
                // The text is null until the first entry, and the conditional access then leaves
                // only the label.
                Console.WriteLine("kill feed: " + killfeed.feedTxt.text?.Replace("\n", " | "));
                foreach (PickupItem pickup in pickups.Where(pickup => pickup.gameObject.activeSelf)) {
                    Console.WriteLine($"{pickup.type} at {pickup.transform.position}");
                }
                break;
            case "hud":
                // Sends OnGUI once, outside Frame, so game time does not move.
                Engine.Send("OnGUI");
                break;
            case "shop":
            case "buy":
            case "equip":
                // Shown first because a click fires only on an active object, and activating the
                // shop sends it Awake; the shop stays shown afterwards.
                shop.gameObject.SetActive(true);
                // An unknown name gives null and the click is skipped; a missing name throws
                // IndexOutOfRangeException, which Main catches.
                SkinShopItem clicked = words[0] == "shop" ? null : ShopItem(words[1]);
                (words[0] == "buy" ? clicked?.buyBtn : clicked?.equipBtn)?.OnPointerClick(new PointerEventData());
                // One frame lets the shop start on first use and update its list before it is
                // printed; it also moves game time on by 0.02 s.
                Engine.Frame();
                for (int i = 0; i < shop.listItemsParent.childCount; i++) {
                    SkinShopItem item = shop.listItemsParent.GetChild(i).GetComponent<SkinShopItem>();
                    Console.WriteLine($"{item.nameTxt.text}: price {item.price}, buy {(item.buyBtn.gameObject.activeSelf ? (item.buyBtn.interactable ? "shown" : "shown locked") : "hidden")}, "
                        + $"equip {Shown(item.equipBtn.gameObject)}{(item.equippedIndicator.activeSelf ? ", equipped" : "")}, background {item.backgroundImg.color}");
                }
                Console.WriteLine("metal " + shop.metalsTxt.text);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    static string Shown(GameObject element) => element.activeSelf ? "shown" : "hidden";

    /// <summary>
    /// The first argument is the username, empty when none is given; the loop stops at end of input
    /// or on quit, and any exception other than the two caught ends the program.
    /// </summary>
    public static void Main(string[] args) {
        Host host = new Host(args.Length > 0 ? args[0] : "");
        for (string line; (line = Console.ReadLine()) != null;) {
            try {
                if (!host.Command(line)) return;
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
                Console.WriteLine("wrong arguments: " + line);
            }
        }
    }
}
