using UnityEngine;

public class in_game_gui : MonoBehaviour
{
    //in-game controls, hidden while the store is open
    public GameObject[] para_objs;
    public GameObject banner;

    public void enable_para_objs()
    {
        foreach (GameObject para_obj in para_objs)
        {
            para_obj.SetActive(true);
        }
    }

    public void Hide_Banner()
    {
        banner.SetActive(false);
    }
}
