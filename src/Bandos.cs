/*
 * Holds a single public Luchnik flag set on the component.
 */
using UnityEngine;

public class Bandos : MonoBehaviour {
public	bool Luchnik;

}
