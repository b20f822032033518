// The engine's part: builds the scene in code, sends the clicks typed on standard input as
// `OBJECT METHOD [ARG]` and prints one line of what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps each object name to its GameObject for the current load; Main, state and the tests all
    /// find objects through it, so names must be unique, and a name given twice keeps only the
    /// later object.
    /// </summary>
    public static Dictionary<string, GameObject> scene;
    /// <summary>
    /// Objects queued by add to be switched on at the end of load, in the order they were added.
    /// </summary>
    static List<GameObject> opened;

    /// <summary>
    /// Each object starts inactive, so none of its OnEnable or Start handlers run while components
    /// are still being added and wired; only objects added with open = true are switched on later,
    /// by load.
    /// </summary>
    static GameObject add(string name, bool open, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.SetActive(false);
        scene[name] = obj;
        if (open) opened.Add(obj);
        return obj;
    }

    // Each load starts from an empty engine, as a new launch does. KEY=VALUE arguments stand for
    // what the rest of the game saved; `gameplay` makes the scene a level.
    public static Dictionary<string, GameObject> load(params string[] args)
    {
        // Clearing the engine's object list, PlayerPrefs and time scale keeps a previous load's
        // objects and values from being found by tag or type searches.
        GameObject.all.Clear();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        scene = new Dictionary<string, GameObject>();
        opened = new List<GameObject>();
        // Only arguments with exactly one '=' are saved: "total_coins=40" becomes
        // SetInt("total_coins", 40), while "gameplay" is skipped here and checked further down; a
        // value that is not an integer makes int.Parse throw.
        foreach (string[] pair in args.Select(a => a.Split('=')).Where(p => p.Length == 2))
        {
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        GameObject camera = add("camera", true, "MainCamera");
        camera.AddComponent<Camera>();
        // The click sound plays through an AudioSource on the camera, which state reports as click
        // played or none.
        camera.AddComponent<click_sound>().click_source = camera.AddComponent<AudioSource>();
        // The header object carries the Image and Text that state prints as the bar fill and as
        // header=... .
        HEADER header = add("header", true).AddComponent<HEADER>();
        header.player_bar = header.gameObject.AddComponent<Image>();
        header.player_progress_level_no = header.gameObject.AddComponent<Text>();
        add("main_menu", false);
        // coins_panel starts hidden and has its own store_selection with an empty tab array; the
        // tests return from it to the store with back_pressed.
        add("coins_panel", false).AddComponent<store_selection>().store_item_panel_active = new GameObject[0];
        // Each store button carries the count it adds and its price, for example medic_button adds
        // 1 for 50 coins.
        foreach ((string name, int number, int price) in new[] { ("medic_button", 1, 50), ("air_strike_button", 1, 100), ("grenade_button", 3, 30) })
        {
            purchase_meta meta = add(name, true).AddComponent<purchase_meta>();
            meta.number_of_items = number;
            meta.price = price;
        }
        // One object per saved key, named after that key, so its Text shows up in state as, for
        // example, grenade_count=2.
        foreach (string key in new[] { "total_coins", "medic_pack_count", "air_strike_count", "grenade_count" })
        {
            show_values values = add(key, true).AddComponent<show_values>();
            values.prefs_key = key;
            values.value_text = values.gameObject.AddComponent<Text>();
        }
        // Only a gameplay load adds the player, the tagged ingamegui and the in-level item
        // buttons; all three in-level buttons start hidden.
        if (args.Contains("gameplay"))
        {
            add("player", true, "Player").AddComponent<player_cross_hair>().cross_hair = add("cross_hair", false);
            in_game_gui gui = add("ingamegui", true, "ingamegui").AddComponent<in_game_gui>();
            gui.para_objs = new[] { add("controls", false) };
            gui.banner = add("banner", true);
            store_item_controller controller = add("item_controller", true).AddComponent<store_item_controller>();
            controller.medic_button = add("medic_in_game", false);
            controller.air_strike_button = add("air_strike_in_game", false);
            controller.grenade_button = add("grenade_in_game", false);
        }
        // The store is added after every other object, so it is switched on last, when everything
        // it could look up by tag or type is already active.
        GameObject[] tabs = Enumerable.Range(0, 4).Select(i => add("tab_" + i, true)).ToArray();
        store_selection store = add("store", true).AddComponent<store_selection>();
        store.store_item_panel_active = tabs;
        store.nec_panel = scene["coins_panel"];
        store.main = scene["main_menu"];
        // Objects are switched on only after all the wiring above is done.
        opened.ForEach(obj => obj.SetActive(true));
        return scene;
    }

    /// <summary>
    /// Prints every object with a Text as name=text, then the header fill with up to three decimals
    /// (1/30 prints as 0.033), the time scale, the click flag and the names of active objects, all
    /// in the dictionary's order.
    /// </summary>
    public static string state() =>
        string.Join(" ", scene.Values.Where(o => o.GetComponent<Text>() != null).Select(o => $"{o.name}={o.GetComponent<Text>().text}"))
        + $" | bar {scene["header"].GetComponent<Image>().fillAmount:0.###} | time {Time.timeScale}"
        + $" | click {(scene["camera"].GetComponent<AudioSource>().isPlaying ? "played" : "none")} | active: "
        + string.Join(" ", scene.Values.Where(o => o.activeSelf).Select(o => o.name));

    public static void Main(string[] args)
    {
        load(args);
        Console.WriteLine(state());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Dropping empty entries lets extra spaces between words pass.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || !scene.TryGetValue(words[0], out GameObject target))
            {
                Console.WriteLine("no such object, or no method: " + line);
                continue;
            }
            // A third word is sent as an int if it parses, otherwise as the object of that name,
            // otherwise as null: "store button_panel_clicked 2" sends 2, "store buy_medic_pack
            // medic_button" sends the button object.
            object arg = words.Length < 3 ? null : int.TryParse(words[2], out int number) ? number : scene.GetValueOrDefault(words[2]);
            // The click flag is cleared before each command, so "click played" reflects only this
            // command.
            scene["camera"].GetComponent<AudioSource>().isPlaying = false;
            try
            {
                target.SendMessage(words[1], arg);
            }
            catch (Exception e)
            {
                // Methods are invoked by reflection, so their exceptions arrive wrapped;
                // GetBaseException gives the message of the original one.
                Console.WriteLine(e.GetBaseException().Message);
            }
            Console.WriteLine(state());
        }
    }
}
