/*
 * Shows one random body and one random outfit. Start hides every entry in both arrays, then
 * reactivates one random index from each. The integer Random.Range excludes its upper bound, so
 * indices stay in range for non-empty arrays.
 */
using UnityEngine;

public class choosecharacter : MonoBehaviour
{
    public GameObject[] characters;
    public GameObject[] cloats;
    void Start()
    {
        int torso = Random.Range(0, characters.Length);
        int cloat = Random.Range(0, cloats.Length);
        for (int i = 0; i < characters.Length; i++)
        {
            Debug.Log(i);
            characters[i].SetActive(false);
        }
        characters[torso].SetActive(true);

        for (int i = 0; i < cloats.Length; i++)
        {
            cloats[i].SetActive(false);
        }
        cloats[cloat].SetActive(true);
    }

    void Update()
    {
    }
}
