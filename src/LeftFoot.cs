/*
 * Plays footstep clips when a foot collider enters tagged ground, and picks the clip by whether
 * the foot is also inside a Sand or Water trigger. Feet without isplayer play on every matching
 * entry. Player feet play only while rab is set, check gg_anim fields (prisel, dvig, onWall,
 * vvode) and then block further steps for 0.5 s through mojno, da and timer in FixedUpdate. The
 * object with isplayer set also uses gg_anim.uskor to decide which of the two LeftFoot components
 * in nogi gets rab.
 */
using UnityEngine;

public class LeftFoot : MonoBehaviour
{
	private float timer=0.5f;
	public AudioClip[] audio;
	public GameObject player;
	public AudioSource source;
	public bool isplayer;
	public GameObject[] nogi;
	public bool vpeske;
	public bool vvode;
	public bool rab;
	// Use this for initialization
	void Start ()
	{
	}
	/// <summary>
	/// Cleared after a player step sound; FixedUpdate sets it back once timer has run down from 0.5
	/// s, and then resets timer for the next step.
	/// </summary>
	private bool mojno=true;
	void FixedUpdate ()
	{
		if (da) {
			timer -= Time.fixedDeltaTime;
			if (timer <= 0) {
				timer = 0.5f;
				mojno = true;
				da = false;

			}
		}
		if (isplayer) {
			// uskor 1 gives rab to nogi[0] and 0 gives it to nogi[1]; any other value leaves both
			// unchanged. Both entries must carry a LeftFoot component.
			if (player.GetComponent<gg_anim> ().uskor == 1) {				
				nogi [0].GetComponent<LeftFoot> ().rab = true;
				nogi [1].GetComponent<LeftFoot> ().rab = false;
			}
			if (player.GetComponent<gg_anim> ().uskor == 0) {				
				nogi [1].GetComponent<LeftFoot> ().rab = true;
				nogi [0].GetComponent<LeftFoot> ().rab = false;
			}


		}
	}
	bool da;
	void OnTriggerEnter(Collider other)
	{ 
		if (!isplayer) {
			if (other.tag == "Grass"&&vpeske&&!vvode) {
				source.Stop ();
				// Random.Range with int arguments excludes the upper bound, so (4, 5) always
				// returns 4. The same holds for the other pairs in this method, which select clips
				// 0, 2, 4 and 6.
				source.PlayOneShot (audio [Random.Range (4, 5)], 0.15f);
			} else if (other.tag == "Grass"&&!vvode) {
				source.Stop ();
				source.PlayOneShot (audio [Random.Range (0, 1)], 0.4f);
			}

			if (other.tag == "Wood"&&mojno) {
				source.Stop ();
				source.PlayOneShot (audio [Random.Range (2, 3)], 0.15f);
			}
			// The surface flags are set after the sound checks, so entering a Sand or Water
			// trigger affects only later entries; OnTriggerExit clears them again for every foot.
			if (other.tag == "Sand") {
				vpeske = true;
			}
			if (other.tag == "Water"||other.tag=="Water1") {
				vvode = true;
			}
			//Песок
			if (other.tag == "Grass" && vpeske&&!vvode) {
				source.Stop ();
				source.PlayOneShot (audio [Random.Range (4, 5)], 0.15f);
			} else if (other.tag == "Grass"&&!vvode) {
				source.Stop ();
				source.PlayOneShot (audio [Random.Range (0, 1)], 0.4f);
			}
			//Вода
			if (other.tag == "Grass" && vvode) {
				source.Stop ();
				source.PlayOneShot (audio [Random.Range (6, 7)], 0.4f);
			} else if (other.tag == "Grass"&&!vvode&&!vpeske) {
				source.Stop ();
				source.PlayOneShot (audio [Random.Range (0, 1)], 0.4f);
			}

		} else {
			if (rab) {
				if (other.tag == "Wood" && player.GetComponent<gg_anim> ().prisel == 0 && player.GetComponent<gg_anim> ().dvig == 1&&mojno) {
					source.Stop ();
					source.PlayOneShot (audio [Random.Range (2, 3)], 0.15f);
					mojno = false;
					da = true;
				}
				//Песок
				if (other.tag == "Grass" && vpeske&&!vvode && player.GetComponent<gg_anim> ().prisel == 0&&!player.GetComponent<gg_anim> ().onWall&&player.GetComponent<gg_anim> ().dvig == 1&&mojno) {
					source.Stop ();
					source.PlayOneShot (audio [Random.Range (4, 5)], 0.15f);
					mojno = false;
					da = true;
				} else if (other.tag == "Grass" && player.GetComponent<gg_anim> ().prisel == 0&&!vvode&&player.GetComponent<gg_anim> ().dvig == 1&&mojno) {
					source.Stop ();
					source.PlayOneShot (audio [Random.Range (0, 1)], 0.4f);
					mojno = false;
					da = true;

				}
				//Вода

				if (other.tag == "Grass" && vvode&&!player.GetComponent<gg_anim>().onWall&&player.GetComponent<gg_anim> ().dvig == 1&&!player.GetComponent<gg_anim>().vvode&&mojno) {
					// This branch does not call Stop first, so the water clip plays over whatever
					// the source is already playing.
					source.PlayOneShot (audio [Random.Range (6, 7)], 0.4f);
					mojno = false;
					da = true;

				} else if (other.tag == "Grass" && player.GetComponent<gg_anim> ().prisel == 0&&!vvode&&player.GetComponent<gg_anim> ().dvig == 1&&mojno) {
					source.Stop ();
					source.PlayOneShot (audio [Random.Range (0, 1)], 0.4f);
					mojno = false;
					da = true;

				}
			}
			if (other.tag == "Sand"&& player.GetComponent<gg_anim> ().prisel == 0) {
				vpeske = true;
			}
			if (other.tag == "Water"||other.tag=="Water1") {
				vvode = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{ 

		if (other.tag == "Sand") {
			vpeske = false;
		}
		if (other.tag == "Water"||other.tag=="Water1") {
			vvode = false;
		}
	}
}
