/*
 * Moves a top-down map camera every frame. In small mode it sits above the player at height yy,
 * and in big mode it is fixed over the origin at height yymax. Holding key 1 or 2 through
 * ControlFreak2 input, or calling Mapopen or Mapclose, switches the mode.
 */
using UnityEngine;
using ControlFreak2;

public class MapManager : MonoBehaviour
{
    public GameObject Player;
    public GameObject Camera;
    public float yymax = 300;
    public float yy = 100;
    public bool Bigmap;

   
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        if (!Bigmap)
        {
            Camera.transform.position = new Vector3(Player.transform.position.x, yy, Player.transform.position.z);
        }
        else
        {
            Camera.transform.position = new Vector3(0, yymax, 0);
        }

        // GetKey is true on every frame the key is held, and setting the same flag again changes
        // nothing.
        if(CF2Input.GetKey(KeyCode.Alpha1))
        {
            Mapopen();
        }
        if (CF2Input.GetKey(KeyCode.Alpha2))
        {
            Mapclose();
        }
    }
    
    public void Mapopen()
    {
        Bigmap = true;
    }
    public void Mapclose()
    {
        Bigmap = false;
    }
}
