/*
 * Runs the character shop. Each Items entry is saved in PlayerPrefs under its name (1 when owned)
 * and under its name plus "selected" (1 for the equipped one). Start seeds these keys from the
 * inspector values or loads ownership back. ShowItemSelected sets up the buttons and shows the
 * equipped character, and SelectItem previews a character and swaps between the buy and select
 * buttons. BuyItem spends coins through GameManager and unlocks the item, and selectitem makes the
 * previewed item the only equipped one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector data for one shop character: shipped holds the owned flag, and selected holds the
/// initial equipped flag.
/// </summary>
[System.Serializable]
public class Items
{
    public string name;
    public int price;
    public int shipped;
    public int selected;

    public GameObject character;
   
}

public class ItemsShop : MonoBehaviour
{
    public Image PurchaseCharacters;
    public static ItemsShop Instance { get; set; }
    public Image selected;
    public RewardManager rewardManager;
    public GameObject PanelReward;
    public GameObject PanelGetCoin;
    GameManager gameManager;

    /// <summary>
    /// items and buttonManager are indexed together, so buttonManager needs at least as many
    /// entries as items.
    /// </summary>
    public Items[] items;
    
    /// <summary>
    /// Index of the previewed item, set by SelectItem and used by BuyItem and selectitem.
    /// </summary>
    public int itemSelected;
    public ButtonManager[] buttonManager;

    public GameObject purshaseButton;
    public GameObject selelectButton;

    void Start()
    {
       
        gameManager = FindObjectOfType<GameManager>();

        purshaseButton.SetActive(false);
        selelectButton.SetActive(false);
        // The first item's saved flag decides between seeding and loading: 0 or a missing key
        // seeds every item from the inspector values.
        if (PlayerPrefs.GetInt(items[0].name) == 0)
        {
            for (int i = 0; i < items.Length; i++)
            {
                PlayerPrefs.SetInt(items[i].name, items[i].shipped);
                PlayerPrefs.SetInt(items[i].name + "selected", items[i].selected);
                items[i].character.SetActive(false);

            }
        }
        else
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].shipped = PlayerPrefs.GetInt(items[i].name);
                items[i].character.SetActive(false);
            }

        }
        ShowItemSelected();
    }

    public void ShowItemSelected()
    {
        for (int i = 0; i < items.Length; i++)
        {
            buttonManager[i].Initialsebutton(items[i].price, items[i].name, i);
            items[i].character.SetActive(false);
            if (PlayerPrefs.GetInt(items[i].name + "selected") == 1)
            {
                items[i].character.SetActive(true);
             
                Debug.Log(items[i].name + "selected");
            }
            if (PlayerPrefs.GetInt(items[i].name) == 1)
            {
                buttonManager[i].unlockimage();
            }



        }
    }

    void Update()
    {

    }

    public void Initialze()
    {
        foreach (Items item in items)
        {
          
        }
    }

    public void selectitem()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // All selected flags are cleared first so that exactly one item ends up selected.
            PlayerPrefs.SetInt(items[i].name + "selected", 0);

        }
        PlayerPrefs.SetInt(items[itemSelected].name + "selected", 1);
        items[itemSelected].shipped = PlayerPrefs.GetInt(items[itemSelected].name + "selected");


    }

    public void BuyItem()
    {
        // Example: with 120 coins and a price of 100 the item is bought; with 80 coins the tip and
        // the get-coins panel show instead.
        if (gameManager.coins >= items[itemSelected].price)
        {
            PlayerPrefs.SetInt(items[itemSelected].name, 1);
            gameManager.Buyitems(items[itemSelected].price);
            PanelReward.SetActive(true);
            rewardManager.SetPurshase(items[itemSelected].name, "新角色");

            // SelectItem runs after the owned key is set, so it shows the select button rather
            // than the buy button.
            SelectItem(itemSelected, selected);
            buttonManager[itemSelected].unlockimage();
        }
        else
        {
            if (DXAdTool.Instance != null) {
                DXAdTool.Instance.ShowTips("钻石不足，购买失败");
            }
            PanelGetCoin.SetActive(true);
        }
    }

    public void delet()
    {

        // Deletes every PlayerPrefs key, including the payment flags used by PayManager.
        PlayerPrefs.DeleteAll();

    }
    public void SelectItem(int i, Image image)
    {
        selected = image;
        itemSelected = i;
        for (int x = 0; x < items.Length; x++)
        {
            items[x].character.SetActive(false);  
        }
        items[i].character.SetActive(true);

        if (PlayerPrefs.GetInt(items[i].name )== 1)
        {
            selelectButton.SetActive(true);
            purshaseButton.SetActive(false);
        }
        else
        {
            selelectButton.SetActive(false);
            purshaseButton.SetActive(true);
        }


    }

    public void Purchase4Characters()
    {
        // Marks a fixed list of names as owned, which affects only items whose name matches one of
        // these keys.
        PlayerPrefs.SetInt("a2", 1);
        PlayerPrefs.SetInt("a3", 1);
        PlayerPrefs.SetInt("a4", 1);
        PlayerPrefs.SetInt("a5", 1);
        PlayerPrefs.SetInt("a6", 1);
        PlayerPrefs.SetInt("a7", 1);
        PlayerPrefs.SetInt("a8", 1);
        PlayerPrefs.SetInt("a9", 1);
        PanelReward.SetActive(true);
        rewardManager.SetPurshase("characters", "解锁全部角色");
        SelectItem(itemSelected, PurchaseCharacters);
        // ShowItemSelected reapplies the unlock state to every button after the keys change.
        ShowItemSelected();

    }
}
