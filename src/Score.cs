/*
 * Shows the last run's score on the end screen and picks the heading and sound by comparing it
 * with the saved best.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    GameObject score;
    public Text highScore;
    public Text Newton;

    public AudioSource audio1;
    public AudioSource audio2;
    // Start is called before the first frame update
    void Start()
    {
        score = GameObject.Find("NewtonsApple");
        float thisScore = PlayerPrefs.GetFloat("ThisScore");
        float bestScore = PlayerPrefs.GetFloat("HighScore");
        score.GetComponent<Text>().text = thisScore.ToString("F0");
        // A beaten best is already saved equal to ThisScore, hence >=; with no saved keys both
        // read 0 and this branch runs.
        if (thisScore >= bestScore)
        {
            highScore.text = "NEW HIGHSCORE";
            audio1.Play();
        }
        else if (thisScore < bestScore)
        {
            highScore.text = string.Empty;
            Newton.text = "YOUR SCORE";
            audio2.Play();
        }
    }
}
