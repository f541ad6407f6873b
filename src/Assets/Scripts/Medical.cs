/*
 * Heals a collider tagged Player by 200 when it enters the trigger, then destroys this pickup so
 * it is used only once.
 */
using UnityEngine;

public class Medical : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.GetComponent<CoverShooter.CharacterHealth>().Heal(200);
            Destroy(this.gameObject);
        }
    }
}
