/*
 * Keeps one persistent instance that starts purchases through a static Java class and receives the
 * results through paySuccess, payFalse, orderSuccess and orderCrash. A purchase stores the success
 * and failure actions and sets isPay, so a second request is refused with a toast; it then calls
 * pay on the Java side. Ad removal is order id 0: its success hides the remove-ads button and
 * every object in noad_bind_object, and saves pay_noad as 1. An orderCrash flag saved in
 * PlayerPrefs makes the next Awake replay the saved order id through orderSuccess.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using System.Runtime.InteropServices;

public class PayManager : MonoBehaviour
{
    public static PayManager _instance;
    public GameObject adbtn;
    public GameObject noadtip;


    GameObject payobj;



    /// <summary>
    /// Success action of the purchase in progress, replaced by each pay1 call that is not refused.
    /// </summary>
    System.Action paycallback;
    System.Action paycallbackfalse;
    bool isPay;

    /// <summary>
    /// Receives order ids other than 0. If an order arrives before registration, hasOrder and
    /// hasOrderId hold it for register_ordercb.
    /// </summary>
    System.Action<int> register_order_cb;
    bool hasOrder;
    int hasOrderId;


    /// <summary>
    /// Objects to hide when ad removal succeeds; noadSuccess reads only the keys.
    /// </summary>
    [HideInInspector]
    public Dictionary<GameObject,int> noad_bind_object = new Dictionary<GameObject, int>();
    int curid;

    void Awake()
    {
        print("==Awake==");
        print(_instance);

        // The first instance becomes _instance, and later copies destroy their own game object.
        if (_instance == null)
        {
            _instance = this;

        }
        else
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);

        // An order flagged by orderCrash is replayed once with the id saved by pay. The flag is
        // cleared first so the order is not replayed on the next start.
        if (PlayerPrefs.GetInt("isorderCrash")==1)
        {
            PlayerPrefs.SetInt("isorderCrash", 0);
            _instance.orderSuccess(PlayerPrefs.GetInt("cur_orderid").ToString());
        }
    }

    void Start()
    {
        int hasnoad=PlayerPrefs.GetInt("pay_noad");
        print("===haspaynoad=="+hasnoad);
        if (hasnoad == 1)
        {
            _instance.hideRemoveAdBt();
        }

        if (ADManager._instance.isGuoNei)
        {
            _instance.hideRemoveAdBt();
        }
        _instance.payobj = transform.Find("Canvas").Find("PayTest").gameObject;
        payobj = transform.Find("Canvas").Find("PayTest").gameObject;
    }



    public void showRemoveAdBt()
    {
        if (PlayerPrefs.GetInt("pay_noad")==1)
        {
            _instance.adbtn.SetActive(false);
            return;
        }

        _instance.adbtn.SetActive(true);
    }
    public void hideRemoveAdBt()
    {
        _instance.adbtn.SetActive(false);
    }


    public void click_showpay()
    {
        _instance.noadtip.SetActive(true);
    }
    public void click_colsepaytip()
    {
        _instance.noadtip.SetActive(false);
    }
    public void clickbtn_noad()
    {

        _instance.pay(0, 2.99f, "Remove advertising",()=>{
            print(_instance.adbtn);
            print(_instance.adbtn.activeSelf);
            _instance.adbtn.SetActive(false);
            _instance.noadtip.SetActive(false);
            PlayerPrefs.SetInt("pay_noad",1);
            _instance.noadSuccess();
        });
    }


    public void pay1(int id,float price, string gooditem, System.Action action1)
    {
        // Only one payment runs at a time: while isPay is set, the request is refused with a toast
        // whose language depends on isGuoNei.
        if (_instance.isPay)
        {
            if (ADManager._instance.isGuoNei)
            {
                ADManager._instance.androidToast("在支付过程中，如果长时间没有响应，退出游戏，重新进入查看支付是否成功");
            }
            else
            {
                ADManager._instance.androidToast("In the process of payment, if there is no response for a long time, exit the game and re-enter to check whether the payment is successful");
            }

            return;
        }
        _instance.paycallback = action1;
        isPay = true;
        // The Java class name comes from ADManager, and its static pay method receives the id,
        // price and item name.
        AndroidJavaClass jc = new AndroidJavaClass(ADManager._instance.calssl);
        jc.CallStatic("pay", id, price, gooditem);
    }


    


    public void pay(int id,  float price, string gooditem,System.Action action1,System.Action payfalsecb=null)
    {
        _instance.paycallbackfalse = payfalsecb;
        _instance.pay1(id,   price, gooditem, action1);

        // cur_orderid is the id that Awake replays after an orderCrash.
        PlayerPrefs.SetInt("cur_orderid", id);

        print("==orderSuccess=id="+PlayerPrefs.GetInt("cur_orderid",0));
    }

    public void register_ordercb(System.Action<int> rocb)
    {
        // An order that arrived before any callback was registered is delivered at once and
        // cleared, and the callback is not stored.
        if (_instance.hasOrder)
        {
            rocb.Invoke(hasOrderId);
            _instance.hasOrder = false;
            return;
        }


        _instance.register_order_cb = rocb;
    }
    public void orderCrash()
    {
        PlayerPrefs.SetInt("isorderCrash", 1);
    }

    public void orderSuccess(string id)
    {

        // int.Parse throws on non-numeric ids. For "0" the ad-removal path runs; for "3" the id
        // goes to register_order_cb if one is set.
        int idInt = int.Parse(id);

        hasOrderId = idInt;
        hasOrder = true;

        if (idInt == 0)
        {
            _instance.hideRemoveAdBt();
            _instance.noadtip.SetActive(false);
            PlayerPrefs.SetInt("pay_noad", 1);
            _instance.noadSuccess();
        }
        else
        if (_instance.register_order_cb != null) {
            _instance.register_order_cb.Invoke(idInt);
        }
        _instance.isPay = false;

        print("==orderSuccess=id=" + id);
    }


    public void noadSuccess()
    {
        foreach (KeyValuePair<GameObject,int> item in _instance.noad_bind_object)
        {
            item.Key.SetActive(false);
        }
    }


    public void paySuccess(string id)
    {

        _instance.isPay = false;
        ADManager._instance.androidToast("购买成功");

        // Returns without running the success action when no object named PayManager exists,
        // although isPay has already been cleared.
        if (GameObject.Find("PayManager") == null)
        {
            print("没有找到PayManager");
            return;
        }

        _instance.paycallback();

    }



    public void payFalse(string id)
    {
       
        _instance.isPay = false;
        ADManager._instance.androidToast("购买失败");
        print("==payFalse==");

        // The failure action is optional and is only set through pay.
        if (_instance.paycallbackfalse != null)
        {
            _instance.paycallbackfalse();
        }
    }



    



}
