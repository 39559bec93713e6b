/*
 * Shows a zone label when the object tagged Player enters this trigger. The zona colour on the
 * player's gg_anim is set, and both zona and zona2 texts become a run of spaces followed by a
 * name. The PlayerPrefs value "Lan:" picks the pair used: Name with space when it is 1, and Namee
 * with spacee when it is 2. Any other value, including the 0 read for a missing key, leaves the
 * labels unchanged.
 */
using UnityEngine;

public class Karta : MonoBehaviour
{
	public string Name;
	public string Namee;
	public int space;
	public int spacee;
	public GameObject player;
	public float Color1;
	public float Color2;
	public float Color3;
	private string[] space2 = new string[10];
	public float opaque=1;
	// Use this for initialization
	void Start ()
	{
		// Entry n holds exactly n spaces, so space and spacee must lie in 0 to 9 or the lookup
		// below throws. Example: space 3 and Name "A" give "   A".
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

    }


    private void OnTriggerEnter(Collider other)
	{ 
		if (other.tag == "Player") {
			if (PlayerPrefs.GetInt ("Lan:") == 1) {
				player.GetComponent<gg_anim> ().zona.color = new Color(Color1, Color2, Color3,opaque);
				player.GetComponent<gg_anim> ().zona.text = space2[space];
				player.GetComponent<gg_anim> ().zona.text = player.GetComponent<gg_anim> ().zona.text + Name;
				player.GetComponent<gg_anim> ().zona2.text =space2[space];
				player.GetComponent<gg_anim> ().zona2.text = player.GetComponent<gg_anim> ().zona2.text + Name;
            }
			if (PlayerPrefs.GetInt ("Lan:") == 2) {
				player.GetComponent<gg_anim> ().zona.color = new Color(Color1, Color2, Color3,opaque);
				player.GetComponent<gg_anim> ().zona.text = space2[spacee];
				player.GetComponent<gg_anim> ().zona.text = player.GetComponent<gg_anim> ().zona.text + Namee;
				player.GetComponent<gg_anim> ().zona2.text =space2[spacee];
				player.GetComponent<gg_anim> ().zona2.text = player.GetComponent<gg_anim> ().zona2.text + Namee;
            }
		}
	}


}
