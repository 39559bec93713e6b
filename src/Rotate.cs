/*
 * Each frame, follows the player's x and z at the fixed height high and takes the camera's yaw,
 * keeping its own pitch and roll.
 */
using UnityEngine;
public class Rotate : MonoBehaviour
{
    public Transform player;
    public float high;
    public Transform cam;
    void Update()
    {
        transform.position = new Vector3(player.position.x, high, player.position.z);
        transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, cam.transform.eulerAngles.y, transform.eulerAngles.z));
    }
}
