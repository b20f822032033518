using UnityEngine;

public class click_sound : MonoBehaviour
{
    //on the main camera; every store button sends Click
    public AudioSource click_source;

    public void Click()
    {
        click_source.Play();
    }
}
