/*
 * Runs the level's opening countdown and the score counter from one Update. countime falls from 4
 * each frame to drive the countdown text, then "GO!"; once a three-second coroutine sets trigger,
 * the score grows at 92 per second and is written to PlayerPrefs as ThisScore, raising HighScore
 * whenever it is exceeded, for later scenes to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameDirector : MonoBehaviour
{
    GameObject Text;
    GameObject Countdown;
    bool trigger = false;
    bool timed = false;
    bool countimed = true;
    float countime = 4.0f;
    string countdownText;
    // Start is called before the first frame update
    void Start()
    {
        Text = GameObject.Find("Realtime");
        Countdown = GameObject.Find("Countdown");
        StartCoroutine(WaitThreeSeconds());
    }

    private IEnumerator WaitThreeSeconds()
    {
        trigger = false;
        yield return new WaitForSeconds(3.0f);
        trigger = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Seconds keeps falling below zero after the countdown ends; at 3.6 the text is 2.6
        // rounded, "3".
        float Seconds = countime -= Time.deltaTime;
        countdownText = (Seconds - 1).ToString("F0");
        if (trigger)
        {
            timed = true;
        }
        if(timed){
            float score = time += Time.deltaTime*92;
            Score.text = score.ToString("F0");
            PlayerPrefs.SetFloat("ThisScore", score);
            if (score > PlayerPrefs.GetFloat("HighScore", 0))
                {
                PlayerPrefs.SetFloat("HighScore", score);
                }
        }
        // Numbers show until two seconds in (Seconds < 2), then "GO!" shows until three seconds
        // in, when scoring begins.
        if (countimed)
        {
            if (Seconds >= 2)
            {
                Countdown.GetComponent<Text>().text = countdownText;
            }
            else
            {
                Countdown.GetComponent<Text>().text = (null);
                countimed = false;
            }
        }
        if(!countimed)
        {
            if (Seconds >= 1)
            {
                Countdown.GetComponent<Text>().text = "GO!";
            }
            else
            {
                Countdown.GetComponent<Text>().text = (null);
            }
        }
    }
    float time = 0f;
    public Text Score;

}
