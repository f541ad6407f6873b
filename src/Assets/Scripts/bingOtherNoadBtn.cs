/*
 * Hides this object if ad removal is owned, and registers it so PayManager hides it after a
 * purchase.
 */
using UnityEngine;

public class bingOtherNoadBtn : MonoBehaviour
{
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


}
