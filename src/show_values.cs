using UnityEngine;
using UnityEngine.UI;

public class show_values : MonoBehaviour
{
    //PlayerPrefs key of the value shown: total_coins, medic_pack_count, air_strike_count or grenade_count
    public string prefs_key;
    public Text value_text;

    public void show()
    {
        value_text.text = PlayerPrefs.GetInt(prefs_key).ToString();
    }
}
