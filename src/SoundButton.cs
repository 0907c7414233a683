/*
 * Toggles global audio pause from a button, persisting the choice under the "music" int key and
 * swapping the button sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    public bool isMute;
    public Button but;
    public Sprite musicoff;
    public Sprite musicon;
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.GetFloat("music");
        // 0, or a missing key, means sound on; 1 means paused; any other stored value changes
        // nothing.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
            but.image.sprite = musicon;

        }
        else if (PlayerPrefs.GetInt("music") == 1)
        {
            AudioListener.pause = true;
            but.image.sprite = musicoff;

        }
    }

    public void Music()
    {
        PlayerPrefs.GetFloat("music");
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = true;
            PlayerPrefs.SetInt("music", 1);
            // Save writes to disk at once so the choice survives a quit.
            PlayerPrefs.Save();
            but.image.sprite = musicoff;

        }
        else if (PlayerPrefs.GetInt("music") == 1)
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("music", 0);
            PlayerPrefs.Save();
            but.image.sprite = musicon;
        }
    }
}
