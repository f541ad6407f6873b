/*
 * Applies a heal of minus 2000 to anything entering this trigger, looking up its CharacterHealth
 * component.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.GetComponent<CoverShooter.CharacterHealth>().Heal(-2000);
    }
}
