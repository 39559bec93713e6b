/*
 * Loads build index Scene asynchronously from Start. Until the load is done, it updates both fill
 * images and the percent text every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class SceneLoading : MonoBehaviour
{
    public int Scene;
    public Image Loading;
    public Image Loading2;
    public Text Percents;
    void Start()
    {
        StartCoroutine(AsyncLoad());
    }
    void Update()
    {
        
    }
    IEnumerator AsyncLoad()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(Scene);
        while (!operation.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // gives a range of 0 to 1. For example, 0.45 becomes 0.5 and shows as 50%.
            float progress = operation.progress / .9f;
            Loading.fillAmount = progress;
            Loading2.fillAmount = progress;
            Percents.text = string.Format("{0:0}%", progress*100);

            yield return null;
        }
    }
}
