using UnityEngine;

public class store_item_controller : MonoBehaviour
{
    //in-game item buttons, each shown only while its count is above 0
    public GameObject medic_button;
    public GameObject air_strike_button;
    public GameObject grenade_button;

    public void calculate_variable_values()
    {
        medic_button.SetActive(PlayerPrefs.GetInt("medic_pack_count") > 0);
        air_strike_button.SetActive(PlayerPrefs.GetInt("air_strike_count") > 0);
        grenade_button.SetActive(PlayerPrefs.GetInt("grenade_count") > 0);
    }
}
