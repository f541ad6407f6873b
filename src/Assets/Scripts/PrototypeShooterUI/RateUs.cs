using UnityEngine;

public class RateUs : MonoBehaviour
{
    public void OpenUrl()
    {
    }
}
