/*
 * Makes the mouse cursor visible and unlocked when this object starts.
 */
using UnityEngine;

public class cursor : MonoBehaviour
{
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
}
