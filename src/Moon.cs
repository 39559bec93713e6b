using UnityEngine;

public class Moon : MonoBehaviour
{
    public GameObject player;

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate so the player has already moved this frame; only x and z follow, the
        // moon keeps its own height.
        transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
    }
}
