using UnityEngine;

public class player_cross_hair : MonoBehaviour
{
    //hidden while the store is open
    public GameObject cross_hair;

    public void CrossHairOn()
    {
        cross_hair.SetActive(true);
    }
}
