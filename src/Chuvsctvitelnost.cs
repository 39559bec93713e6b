using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the sensitivity slider and its saved value in step and shows the value as text.
/// </summary>
public class Chuvsctvitelnost : MonoBehaviour {
    public Slider chuv;
    public Text valuechuv;
	// Use this for initialization
	void Start ()
    {
        chuv.value = PlayerPrefs.GetFloat("Valuechuv:");
        // A stored 0 also means "never saved", so a real 0 resets to the 0.37 default.
        if(PlayerPrefs.GetFloat("Valuechuv:") == 0)
        {
            chuv.value = 0.37f;
        }
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        valuechuv.text = string.Empty + chuv.value;
        // Saved every frame without Save(), so it persists when Unity flushes PlayerPrefs.
        PlayerPrefs.SetFloat("Valuechuv:", chuv.value);
	}
}
