/*
 * Each frame, turns the looker straight at the target, then eases the X smoothing transform toward
 * the looker's yaw only, so it follows horizontally while the looker snaps.
 */
using UnityEngine;

public class AISmoothLookAT : MonoBehaviour
{
    public Transform target;
    public Transform looker;
    public Transform Xsmoothlooker;
    public Transform Ysmoothlooker;
    public float Xspeed = 2;
    public float Yspeed = 2;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if ( target != null )
        {
            // Looker must be assigned whenever a target is set.
            looker.LookAt (target);
            float eulerY = looker.eulerAngles.y;
            float eulerX = looker.eulerAngles.x;

            // The lerp factor is deltaTime times Xspeed, about 0.033 per frame at 60 fps with
            // speed 2.
            if(Xsmoothlooker != null)
                Xsmoothlooker.rotation = Quaternion.Slerp(Xsmoothlooker.rotation, Quaternion.Euler(0, eulerY, 0), Time.deltaTime * Xspeed);
        }
    }
}
