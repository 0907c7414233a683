/*
 * Opens the app's market details link when the rate button is clicked.
 */
using UnityEngine;

public class RatingRedirect : MonoBehaviour
{
    public void OnRateButtonClick()
    {
        Application.OpenURL("market://details?id=" + "com.dalvotix.NewtonsApples");
    }
}
