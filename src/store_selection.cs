/*
 * Runs a store panel that sells medic, air strike and grenade packs for coins kept in PlayerPrefs.
 * When an object tagged "Player" exists at Start, the store counts as opened during gameplay:
 * while enabled it pauses time, and its Back button hands control to the player and in-game GUI.
 * Each buy reads coins fresh from PlayerPrefs, writes the new coin and item counts back, then
 * refreshes every show_values display. If coins fall short, the store passes itself to nec_panel
 * and hides.
 */
using UnityEngine;

public class store_selection : MonoBehaviour
{
    //NEC PANEL TE AYE GA CALL
    public GameObject nec_panel;
    /// <summary>
    /// Set only in Start and never reset to false. The first OnEnable runs before Start, so on the
    /// first activation the pause comes from Start instead.
    /// </summary>
    private bool is_game_play;
    //these values are current values of your account
    //the costing will be reduced on the basis of these values
    private int total_coins;
    private int total_medi_pack;
    private int total_air_strike_pack;
    private int total_grenade_pack;
    private int total_rocket_pack;
    // lists
    //SOTRE PANEL HONDAY HEn
    public GameObject[] store_item_panel_active = new GameObject[4];
    //gameobjects
    private GameObject prev_panel;
    private GameObject prev_panel_1;
    public GameObject main;
    private int panel_to_activate;
    // run at first frame, first of all

    private void Start()
    {
        foreach (GameObject panels in store_item_panel_active)
        {
            panels.SetActive(false);
        }
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            is_game_play = true;
        }
        get_count_of_items();
        if (is_game_play)
        {
            // OnDisable puts this back to 1, so any hide of the store unpauses.
            Time.timeScale = 0;
        }
    }

    private void OnEnable()
    {
   
        if (is_game_play)
        {
            Time.timeScale = 0;
        }
        get_count_of_items();
    }

    private void OnDisable()
    {
        // Runs on every hide, also outside gameplay and on the not-enough-coins path.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Price and quantity come from the purchase_meta on the clicked button. For example, with 500
    /// coins, price 200, quantity 3 and 2 medic packs, coins become 300 and the count becomes 5. A
    /// price equal to the balance still buys.
    /// </summary>
    public void buy_medic_pack(GameObject obj_clicked)
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        purchase_meta script_ref = obj_clicked.GetComponent<purchase_meta>();
        int number = script_ref.number_of_items;
        int cost = script_ref.price;
        if (total_coins >= cost)
        {
            total_coins -= cost;
            PlayerPrefs.SetInt("total_coins", total_coins);
            total_medi_pack += number;
            PlayerPrefs.SetInt("medic_pack_count", total_medi_pack);
            get_count_of_items();
            show_values_function();
        }
        else
        {
            // Passing this panel through set_prev_panel lets nec_panel return to the store; hiding
            // the store then triggers OnDisable.
            nec_panel.SetActive(true);
            nec_panel.SendMessage("set_prev_panel", gameObject);
            gameObject.SetActive(false);
        }
        // Sent whether or not the purchase went through.
        Camera.main.SendMessage("Click");
    }
    /// <summary>
    /// Same flow as buy_medic_pack, stored under "air_strike_count".
    /// </summary>
    public void buy_air_strike_pack(GameObject obj_clicked)
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        purchase_meta script_ref = obj_clicked.GetComponent<purchase_meta>();
        int number = script_ref.number_of_items;
        int cost = script_ref.price;
        if (total_coins >= cost)
        {
            total_coins -= cost;
            PlayerPrefs.SetInt("total_coins", total_coins);
            total_air_strike_pack += number;
            PlayerPrefs.SetInt("air_strike_count", total_air_strike_pack);
            get_count_of_items();
            show_values_function();
        }
        else
        {
            nec_panel.SetActive(true);
            nec_panel.SendMessage("set_prev_panel", gameObject);
            gameObject.SetActive(false);
        }
        Camera.main.SendMessage("Click");
    }

    /// <summary>
    /// Same flow as buy_medic_pack, stored under "grenade_count".
    /// </summary>
    public void buy_grenade_pack(GameObject obj_clicked)
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        purchase_meta script_ref = obj_clicked.GetComponent<purchase_meta>();
        int number = script_ref.number_of_items;
        int cost = script_ref.price;
        if (total_coins >= cost)
        {
            total_coins -= cost;
            PlayerPrefs.SetInt("total_coins", total_coins);
            total_grenade_pack += number;
            PlayerPrefs.SetInt("grenade_count", total_grenade_pack);
            get_count_of_items();
            show_values_function();
        }
        else
        {
            nec_panel.SetActive(true);
            nec_panel.SendMessage("set_prev_panel", gameObject);
            gameObject.SetActive(false);
        }
        Camera.main.SendMessage("Click");
    }
    public void back_pressed()
    {
        if (is_game_play)
        {
            gameObject.SetActive(false);
            // Gameplay path: both tagged objects must exist, or the call fails after the store is
            // already hidden.
            GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOn");
            GameObject.FindGameObjectWithTag("ingamegui").SendMessage("enable_para_objs");//ANOTHER PANEL IS TO BE CALLED
            GameObject.FindGameObjectWithTag("ingamegui").SendMessage("Hide_Banner");
        }
        else
        {
            // Without a recorded panel the store stays open, though Click is still sent.
            if(prev_panel !=null)
            {
                prev_panel.SetActive(true);
                gameObject.SetActive(false);
            }
        }
        Camera.main.SendMessage("Click");
    }
    public void back_simple()
    {
        gameObject.SetActive(false);
        main.gameObject.SetActive(true);
    }
    public void back_simples()
    {
        gameObject.SetActive(false);
    }
    public void get_count_of_items()
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        total_medi_pack = PlayerPrefs.GetInt("medic_pack_count");
        total_air_strike_pack = PlayerPrefs.GetInt("air_strike_count");
        total_grenade_pack = PlayerPrefs.GetInt("grenade_count");
        total_rocket_pack = PlayerPrefs.GetInt("rocket_count");
        // FindObjectsOfType returns only active objects, so hidden displays are not refreshed.
        show_values[] values = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values shown_value in values)
        {
            shown_value.show();
        }
        if (is_game_play)
        {
            // In gameplay a store_item_controller must be in the scene, or this call fails.
            store_item_controller item_controller = FindObjectOfType(typeof(store_item_controller)) as store_item_controller;
            item_controller.calculate_variable_values();
        }
    }
    public void set_prev_panel(GameObject obj)
    {
        prev_panel = obj;
    }
    public void set_prev_1_panel(GameObject obj)
    {
        prev_panel_1 = obj;
    }
    public void prev_panel_store(GameObject obj)
    {
        // Records the panel and hides the store in one step, unlike set_prev_panel.
        prev_panel = obj;
        gameObject.SetActive(false);
    }
    public void prev_panel_1_store(GameObject obj)
    {
        prev_panel_1 = obj;
        gameObject.SetActive(false);
    }
    public void open_nec_panel()
    {
        if (!nec_panel.activeSelf)
        {
            nec_panel.SetActive(true);
        }
    }

    public void close_panels()
    {
        foreach (GameObject panels in store_item_panel_active)
        {
            panels.SetActive(false);
        }
    }
    public void button_item_clicked(int no)
    {
    }
    public void button_panel_clicked(int no)
    {
        foreach (GameObject panels in store_item_panel_active)
        {
            panels.SetActive(false);
        }
        // All panels are hidden first so only one shows; no must be a valid index into the array.
        store_item_panel_active[no].SetActive(true);
        Camera.main.SendMessage("Click");
    }

    public void show_values_function()
    {
        show_values[] values = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values shown_value in values)
        {
            shown_value.show();
        }
    }
    public void open_store_panel_no(int no)
    {
        // Keeps the requested index, then reuses the tab-click path, which also sends Click.
        panel_to_activate = no;
        button_panel_clicked(panel_to_activate);
    }

    public void header_off()
    {
        gameObject.SetActive(false);
    }
}
