/*
 * Fills a reward popup: the sprite is loaded by name from Resources/Sprites, and the text is set
 * as given.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour
{
    public Image  image;
    public Text text;

    public void SetPurshase(string purshaseimage,string purshasetext)
    {
        image.sprite = Resources.Load<Sprite>("Sprites/" + purshaseimage);
        text.text = purshasetext;
        Debug.Log(purshasetext);
    }
}
