/*
 * Shows a loading panel and switches scene after a fixed-length progress bar. The scene loads
 * asynchronously with activation held back while the slider rises 0.01 each frame. Activation is
 * released only when the bar reaches 1, so the switch waits about 100 frames whatever the real
 * load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public Text m_Text;
    public GameObject panelLoadind;
    public Slider scrollbar;

    // Start is called before the first frame update
    void Start()
    {
    
    }

    public void LoadButton(string scene)
    {
        panelLoadind.SetActive(true);
        StartCoroutine(LoadSceneProgress(scene));
    }   
    IEnumerator LoadSceneProgress(string scene)
    {
        this.scrollbar.value = 0;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(scene);
        //阻止当加载完成自动切换，这样Unity加载资源的时候就不会导致画面的卡顿了

        asyncOperation.allowSceneActivation = false;
        
        Debug.Log("Pro :" + asyncOperation.progress);
        // Starting from 0 and adding 0.01 per frame takes roughly 99 to 100 frames, depending on
        // float rounding.
        while (this.scrollbar.value<0.99f)
        {
            this.scrollbar.value += 0.01f;
            yield return new WaitForEndOfFrame();
        }
        this.scrollbar.value = 1;
        asyncOperation.allowSceneActivation = true;
    }
}
