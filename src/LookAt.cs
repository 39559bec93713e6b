using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns target every frame so that its forward axis points at camera.
/// </summary>
public class LookAt : MonoBehaviour
{
	public Transform camera;
	public Transform target;
	// Update is called once per frame
	void Update ()
	{
		target.LookAt (camera);
	}
}
