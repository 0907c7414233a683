/*
 * Plays this object's AudioSource once, three seconds after the object starts.
 */
using System.Collections;
using UnityEngine;

public class Audioplayer : MonoBehaviour
{
    void Start()
    {        
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // Uses scaled time, so a Time.timeScale of zero holds playback back.
        yield return new WaitForSeconds(3);
        GetComponent<AudioSource>().Play();
    }
}
