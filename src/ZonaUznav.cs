/*
 * Keeps a list of nearby allies on the object in vrag, using this object's trigger collider as the
 * sensing range. When a collider enters, it is appended to the ostalniye list of vrag's AI
 * component, and when it exits it is removed. The mode in nomervraga picks the tag to watch and
 * the AI component to update. The duplicate check on entry keeps each object in the list at most
 * once, so the single RemoveAt on exit clears it.
 */
using UnityEngine;

public class ZonaUznav : MonoBehaviour {
	/// <summary>
	/// Selects the mode: 1 watches "Knight" with II_RICAR, 2 watches "Bandit" with II_BANDIT or
	/// II_LUCHNIK, and any other value makes both handlers do nothing.
	/// </summary>
	public int nomervraga;
	/// <summary>
	/// The owner whose list is edited; it is excluded from its own list.
	/// </summary>
	public GameObject vrag;

	void OnTriggerEnter(Collider other){

		if(nomervraga == 1){
			// The owner's own collider passing through the zone is skipped so it never lists
			// itself.
			if (other.tag == "Knight" && other.gameObject != vrag){
				int indexCel = vrag.GetComponent<II_RICAR>().ostalniye.FindIndex (x => x.gameObject == other.gameObject);
				if (indexCel == -1)
				{
					vrag.GetComponent<II_RICAR>().ostalniye.Add (other.gameObject);
				}
			}
		}
		// Any colliders tagged "Bandit", and vrag itself, are expected to carry a Bandos
		// component, because its Luchnik flag is read without a null check.
		if (nomervraga == 2) {
			// The four branches cover every combination of the two Luchnik flags. Only vrag's flag
			// decides the list: false updates II_BANDIT and true updates II_LUCHNIK, whether or
			// not the newcomer has the flag.
			if (other.tag == "Bandit" && !other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && !vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel == -1)
				{
					vrag.GetComponent<II_BANDIT>().ostalniye.Add (other.gameObject);
				}
			}
			if (other.tag == "Bandit" && !other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel == -1)
				{
					vrag.GetComponent<II_LUCHNIK>().ostalniye.Add (other.gameObject);
				}
			}
			if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel == -1)
				{
					vrag.GetComponent<II_LUCHNIK>().ostalniye.Add (other.gameObject);
				}
			}
			if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && !vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel == -1)
				{
					vrag.GetComponent<II_BANDIT>().ostalniye.Add (other.gameObject);
				}
			}
		}
	}


	void OnTriggerExit(Collider other){
		if(nomervraga == 1){
			if (other.tag == "Knight" && other.gameObject != vrag){
				int indexCel = vrag.GetComponent<II_RICAR>().ostalniye.FindIndex (x => x.gameObject == other.gameObject);
				if (indexCel != -1)
				{
					vrag.GetComponent<II_RICAR>().ostalniye.RemoveAt (indexCel);
				}
			}
		}
		// These branches mirror the entry cases, so an object leaves the same list it joined, as
		// long as vrag's Luchnik flag did not change while it was inside.
		if (nomervraga == 2) {
			if (other.tag == "Bandit" && !other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && !vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel != -1)
				{
					vrag.GetComponent<II_BANDIT>().ostalniye.RemoveAt (indexCel);
				}
			}
			if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel != -1)
				{
					vrag.GetComponent<II_LUCHNIK>().ostalniye.RemoveAt (indexCel);
				}
			}
			if (other.tag == "Bandit" && !other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel != -1)
				{
					vrag.GetComponent<II_LUCHNIK>().ostalniye.RemoveAt (indexCel);
				}
			}
			if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik && other.gameObject != vrag && !vrag.GetComponent<Bandos>().Luchnik ) {
				int indexCel = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(x => x.gameObject == other.gameObject);
				if (indexCel != -1)
				{
					vrag.GetComponent<II_BANDIT>().ostalniye.RemoveAt (indexCel);
				}
			}
		}
	}
}
