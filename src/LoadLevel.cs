/*
 * Public handlers for menu buttons, each loading a named scene, quitting, toggling global volume
 * or wiping saved preferences.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    //Menu
    public void PlayButtonDown()
    {
        SceneManager.LoadScene("DodgeArrow");
    }
    public void QuitButtonDown()
    {
        Application.Quit();
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("StartMenu");
    }
    public void PlayAgain()
    {
        SceneManager.LoadScene("DodgeArrow");
    }
    /// <summary>
    /// Starts false for each instance, so the first Mute call on a fresh instance always sets
    /// volume to 0.
    /// </summary>
    private bool isMute = false;
    public void Mute()
    {
        isMute = !isMute;
        AudioListener.volume = isMute ?  0 : 1;
    }
    public void ResetHighScore()
    {
        // Clears every saved key, not only HighScore.
        PlayerPrefs.DeleteAll();
    }
    public void Options()
    {
        SceneManager.LoadScene("Options");
    }
    public void Rating()
    {
        SceneManager.LoadScene("Rate");
    }
    public void Information()
    {
        SceneManager.LoadScene("Information");
    }
}
