using UnityEngine;

public class SoundController : MonoBehaviour {

    public AudioSource audioSource;   // plays the background music and the button clicks
    public AudioClip menusBGClip;     // background music of the menus
    public AudioClip buttonsClip;     // click of the buttons

    void Awake()
    {
        // kept through level loads; only the main menu button destroys it
        DontDestroyOnLoad(gameObject);
    }

    // switch the background music to the menus' clip
    public void changeBGClipforMenus()
    {
        audioSource.clip = menusBGClip;
        audioSource.Play();
    }

    // play the button click once
    public void playButtonsSound()
    {
        audioSource.PlayOneShot(buttonsClip);
    }
}
