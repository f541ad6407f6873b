using UnityEngine;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour
{
    public Image  image;
    public Text text;

    public void SetPurshase(string purshaseimage,string purshasetext)
    {
        Sprite backupimage = Resources.Load<Sprite>("Sprites/" + purshaseimage);
        image.sprite = backupimage;
        text.text = purshasetext;
        Debug.Log(purshasetext);
    }
}
