/*
 * Shows the saved character choice. Start hides each item's character, then re-enables any whose
 * name plus "selected" pref equals 1. A missing pref reads as 0, so no character is shown until a
 * selection has been saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class iItemsManager : MonoBehaviour
{

    public Items[] items;

    void Start()
    {


        //CHECK AND ACTIVE THE CURRENT CHARACTER
        for (int i = 0; i < items.Length; i++)
        {

            Debug.Log(items[i].name);
            items[i].character.SetActive(false);
            if (PlayerPrefs.GetInt(items[i].name + "selected") == 1)
            {
                items[i].character.SetActive(true);

                Debug.Log(items[i].name + "selected");
            }




        }
    }

    void Update()
    {

    }

}
