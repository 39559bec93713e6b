/*
 * Fills the tex label once at start from level, with the format chosen by the PlayerPrefs value
 * "Lan:". A value of 1 gives level plus a fixed suffix; a value of 2 gives space padding spaces (0
 * to 9), then level, a space and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	public string level;
	public string text;
	public int space;
	public Text tex;
	private string[] space2 = new string[10];
	// Use this for initialization
	void Start ()
	{
		space2[0] = string.Empty;
		space2[1] = " ";
		space2[2] = " " + space2[1];
		space2[3] = " " + space2[2];
		space2[4] = " " + space2[3];
		space2[5] = " " + space2[4];
		space2[6] = " " + space2[5];
		space2[7] = " " + space2[6];
		space2[8] = " " + space2[7];
		space2[9] = " " + space2[8];

		if (PlayerPrefs.GetInt ("Lan:") == 1) {
			tex.text =level+" ур.";
		}
		if (PlayerPrefs.GetInt ("Lan:") == 2) {
			tex.text = space2[space]+level+" "+text;
		}

    }
}
