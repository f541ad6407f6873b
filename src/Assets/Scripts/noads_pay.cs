/*
 * Hides and registers this object like other ad-removal objects, and its Pay handler buys ad
 * removal as order 0, then saves pay_noad and hides registered objects.
 */
using UnityEngine;

public class noads_pay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int hasnoad=PlayerPrefs.GetInt("pay_noad");
        if (hasnoad==1)
        {
            gameObject.active=false;
        }
        print("==haspaynoad=="+hasnoad);
        PayManager._instance.noad_bind_object.Add(gameObject,1);
    }

    public void Pay()
    {
        PayManager._instance.pay(0, 2.99f, "Remove advertising",()=>{
            PlayerPrefs.SetInt("pay_noad",1);
            PayManager._instance.noadSuccess();
        });
    }
}
