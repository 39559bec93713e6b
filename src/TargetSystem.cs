/*
 * Handles lock-on targeting for the player. Each frame, Update reads CnInputManager buttons to set
 * najat and to toggle vibr, which is mirrored into gg_anim.viibr. While najat is 1 and the player
 * stands still with no axis input, GetTarget fills colls with enemy-layer colliders within range
 * and picks the nearest if there is no target. Smena then switches to the nearest other target and
 * LeftControl to a random other one. In any other case, or beyond range, the target is dropped,
 * and PlayerRotate turns the player toward whatever target remains.
 */
using CnControls;
using UnityEngine;
public class TargetSystem : MonoBehaviour
{
    public Transform player;
    public GameObject Players;
    GameObject currentTarget;
    public float range = 15f;
    public int enemyLayer = 9;
    public int najat;
    public float aimSize = 50f;
    public bool vibr;
    /// <summary>
    /// ds is set by the first Perekl check so that the second check cannot undo it in the same
    /// frame. It is cleared at the end of Update.
    /// </summary>
    bool ds;
    public Texture2D aim;
    Collider[] colls = new Collider[0];

    private void RandomTarget()
    {
        GameObject[] tarG = new GameObject[0];
        int nomer = 0;
        foreach (Collider coll in colls)
        {
            if (currentTarget != coll.gameObject)
            {
                nomer += 1;

            }


        }

        GameObject[] tarG2 = new GameObject[nomer];

        nomer = 0;
        foreach (Collider coll in colls)
        {
            if (currentTarget != coll.gameObject)
            {
                tarG2[nomer] = coll.gameObject;
                nomer += 1;
            }


        }
        tarG = new GameObject[tarG2.Length];
        for (int i = 0; i < tarG.Length; i++)
        {
            tarG[i] = tarG2[i];
        }
        // Random.Range with int bounds excludes the top value. With three colliders where one is
        // the current target, index 0 or 1 of the other two is chosen.
        currentTarget = tarG[Random.Range(0, tarG.Length)];
    }
    void PlayerRotate()
    {
        if (currentTarget && !Players.GetComponent<gg_anim>().onWall)
        {
            Vector3 direction = (currentTarget.transform.position - player.position);
            direction.y = 0;
            // Zeroing y above means only the yaw changes. Lerp by 10 times frame time closes about
            // a sixth of the remaining angle per frame at 60 fps.
            Quaternion lookAt = Quaternion.LookRotation(direction);
            player.rotation = Quaternion.Lerp(player.rotation, lookAt, 10f * Time.deltaTime);
        }
    }
    private void OnGUI()
    {
        if (currentTarget)
        {
            // Screen y is flipped because GUI coordinates start at the top, while
            // WorldToScreenPoint counts from the bottom.
            Vector2 berk = new Vector2(Camera.main.WorldToScreenPoint(currentTarget.transform.position).x, Screen.height - Camera.main.WorldToScreenPoint(currentTarget.transform.position).y);

            Vector2 size = new Vector2(-aimSize / 2, -aimSize / 2);

        }
    }
    private void Update()
    {
	        if(CnInputManager.GetButtonDown("Perekl")&&!vibr&&!ds)
        {
            vibr=true;
            Players.GetComponent<gg_anim>().viibr=true;
            najat=1;
            ds=true;
        }
        // The mertv term stands on its own, so a dead player clears vibr whatever the button does.
        if(CnInputManager.GetButtonDown("Perekl")&&vibr&&!ds||Players.GetComponent<gg_anim>().mertv)
        {
		vibr=false;
        Players.GetComponent<gg_anim>().viibr=false;
        ds=true;
        }
	
        if(CnInputManager.GetButtonDown("Mohud")==true &&!Players.GetComponent<gg_anim>().onWall||CnInputManager.GetButtonDown("Udar")==true &&!Players.GetComponent<gg_anim>().onWall||CnInputManager.GetButtonDown("Zahit")&&!Players.GetComponent<gg_anim>().onWall||CnInputManager.GetButtonDown("Smena")&&!Players.GetComponent<gg_anim>().onWall)
        {
            najat=1;
        }
        else
        {
            // Jumping, pickup, moving, being on a wall, death, or either backward roll or dodge
            // state on animator layer 1 cancels the request, unless vibr holds it.
            if(CnInputManager.GetButtonDown("Jumping")==true||CnInputManager.GetButtonDown("Podbor")==true||Players.GetComponent<gg_anim>().dvig==1||Players.GetComponent<gg_anim>().onWall||Players.GetComponent<gg_anim>().mertv||Players.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward")||Players.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("Standing Dodge Backward"))
            {
                if(!vibr)
                {
                 najat=0;
                }

            }
        }
        // Targeting runs only when neither Input nor CnInputManager gives axis input, dvig is 0
        // and otp is false.
        if(najat==1&&Players.GetComponent<gg_anim>().dvig==0&&!Players.GetComponent<gg_anim>().otp&&Input.GetAxis("Horizontal")==0&&CnInputManager.GetAxis("Horizontal")==0&&Input.GetAxis("Vertical")==0&&CnInputManager.GetAxis("Vertical")==0)
        {
            GetTarget();
            if (colls.Length > 1)
            {
                if (CnInputManager.GetButtonDown("Smena"))
                {
                    NearTarget();

                }
                else
                {
                    if (Input.GetKeyDown(KeyCode.LeftControl))
                    {
                        RandomTarget();
                    }
                }
            }
            if (colls.Length == 0)
            {
                currentTarget = null;
            }
            else
            {
                float distance = Vector3.Distance(player.position, currentTarget.transform.position);
                // OverlapSphere includes any collider that touches the sphere, and an existing
                // target is kept even after it leaves. The centre distance is therefore checked
                // against range again here.
                if (distance > range)
                {
                    currentTarget = null;
                }
            }
        }
        else
        {
            currentTarget = null;
        }
        

        PlayerRotate();

        ds=false;
    }
    void NearTarget()
    {
        if (colls.Length > 0)
        {
            Collider nearColl = null;
            float distance = Mathf.Infinity;

            foreach (Collider coll in colls)
            {
                float newDistance = Vector3.Distance(player.position, coll.transform.position);
                if (currentTarget)
                {
                    if (newDistance < distance && currentTarget != coll.gameObject)
                    {
                        nearColl = coll;
                        distance = newDistance;
                    }
                }
                else
                {
                    if (newDistance < distance)
                    {
                        nearColl = coll;
                        distance = newDistance;
                    }
                }
            }

            // Picks the nearest collider by centre distance, skipping the current target. For
            // example, with targets at 3, 5 and 8 and the one at 3 current, the one at 5 is
            // chosen.
            currentTarget = nearColl.gameObject;
        }
    }
    void GetTarget()
    {
        colls = new Collider[0];
        // With enemyLayer 9, the mask is 1 << 9 = 512, so only layer 9 is searched.
        colls = Physics.OverlapSphere(player.position, range, 1 << enemyLayer);

        // An existing target is kept; NearTarget runs only when there is none.
        if (currentTarget)
        {
            return;
        }
        
        NearTarget();
    }
}
