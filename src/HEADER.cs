using UnityEngine;
using UnityEngine.UI;

public class HEADER : MonoBehaviour
{
    public Image player_bar;
    public Text player_progress_level_no;
    // Start is called before the first frame update

    private void Start()
    {
        if (!PlayerPrefs.HasKey("levels_unlocked"))
        {
            // First launch counts one level unlocked, so the bar starts at 1/30.
            PlayerPrefs.SetInt("levels_unlocked", 1);
        }
        level_porgress_bar();
    }
 
    // Update is called once per frame
    void Update()
    {
    }
    public void level_porgress_bar()
    {

        // Read as float so the division is not integer division; 3 unlocked gives 3/30 = 0.1, not
        // 0.
        float levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
        float total_levels = 30;
        player_bar.fillAmount = levels_unlocked / total_levels;
        player_progress_level_no.text = levels_unlocked.ToString();

    }
}
