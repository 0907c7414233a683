using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    public Text highScore;

    // Update is called once per frame
    void Update()
    {
        // Read every frame, so the label also updates right after a reset.
        highScore.text = PlayerPrefs.GetFloat("HighScore", 0).ToString("F0");
    }
}
