/*
 * Backs one shop button: it stores its index, name and price label, forwards clicks with its image
 * to ItemsShop.SelectItem, and hides its lock overlay and price once the item is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    public GameObject Look;
   
    public Sprite rawimage;
    public ItemsShop shop;
    public string name;
    public Text price;
    public GameObject selectitem;
    public Image image;
    public int position;

    void Start()
    {
       
    }

    void Update()
    {
       
    }

    public void ButtonSelected()
    {
        shop.SelectItem(position,image);
    }

    /// <summary>
    /// ItemsShop passes the item's array index here, and SelectItem later uses it to identify this
    /// button.
    /// </summary>
    public void Initialsebutton(int thisprice,string thisname, int  thisposition)
    {
        position = thisposition;
        price.text = thisprice.ToString();
        name = thisname;
    }

    public void setcolor()
    {
    }


    public void unlockimage()
    {
        Look.SetActive(false);
        price.gameObject.SetActive(false);
    }
}
