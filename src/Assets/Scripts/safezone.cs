/*
 * Shrinks a zone in stages. Each 119-second countdown ends by retargeting the scale toward the
 * next transform in transformtone, and the object eases toward that scale every frame. From 20
 * seconds left, the next zone marker is shown, the label turns red and a siren plays; a new
 * countdown undoes these.
 */
using UnityEngine;
using UnityEngine.UI;

public class safezone : MonoBehaviour
{
    bool startaudio;
    public AudioSource audiosiren;
    int zoneIndex;
    public bool startcounting;
    Transform targetZone;
    public Transform[] transformtone;
    public float speed;
    public float times;
    public Text text;
   

    void Start()
    {
        times = 119;
        targetZone = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // speed is a per-frame fraction: 0.1 closes a tenth of the remaining gap each frame.
        transform.localScale = Vector3.Lerp(transform.localScale, targetZone.localScale, speed);
        //tiempo
        if (startcounting)
        {
            if (times > 0)
            {
                times = times - Time.deltaTime;
                var minutes = times/ 60;
                text.text = ((int)minutes % 60).ToString("00") + ":" + ((int)times % 60).ToString("00");
            }
        }

        if (times <= 0)
        {
            if (zoneIndex < transformtone.Length)
            {
                // When the countdown reaches 0 with stages left, the target advances, the timer
                // restarts at 119 and the marker just used is hidden.
                targetZone = transformtone[zoneIndex];
                zoneIndex++;
                times = 119;
                transformtone[zoneIndex - 1].gameObject.SetActive(false);
            }
        }

        if (startcounting&&(times <= 20 )&& !startaudio && zoneIndex < transformtone.Length)
        {
            transformtone[zoneIndex].gameObject.SetActive(true);
            text.color = Color.red;
            startaudio = true;
            audiosiren.Play();
        }
        else if (times > 20 && startaudio)
        {
            transformtone[zoneIndex-1].gameObject.SetActive(false);
            audiosiren.Stop();
            startaudio = false;
            text.color = Color.black;
        }

       

        // After the last stage, the label is cleared every frame.
        if( zoneIndex== transformtone.Length)
        {
            text.text = "";
        }
    }
}
