/*
 * Opens this app's store listing using a market URI built from the application identifier.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
    public void OpenUrl()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
