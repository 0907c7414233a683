/*
 * Adds an AudioSource to this object and plays the configured clip on it whenever the attached
 * Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public AudioClip sound;

    /// <summary>
    /// Both properties call GetComponent on every access rather than caching the result.
    /// </summary>
    private Button Button { get { return GetComponent<Button>(); } }
    private AudioSource Source { get { return GetComponent<AudioSource>(); } }

    private void Start()
    {
        gameObject.AddComponent<AudioSource>();
        Source.clip = sound;
        Source.playOnAwake = false;
        Button.onClick.AddListener(() => PlaySound());
    }

    private void PlaySound()
    {
        Source.PlayOneShot(sound);
    }
}
