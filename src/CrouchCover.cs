/*
 * Hands out cover positions around this object to units, keeping left and right point lists with
 * matching taken flags. LateStart, which runs 0.1 s after Start, can split CoverPointsToAssign
 * into sides by x, sizes the taken arrays and registers the cover in GameModel.CrouchCoverList.
 * GetCoverPoint gives the asking unit the first free point on the far side of the cover and marks
 * it taken. When no points are available, it returns a random spot near the cover on the unit's
 * own side. Both public methods read the taken arrays, so they need LateStart to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrouchCover : MonoBehaviour
{

    public Transform[] CoverPointsToAssign;
    public Transform[] CoverPointsL;
    public Transform[] CoverPointsR;

    public bool[] CoverPointsTakenL;
    public bool[] CoverPointsTakenR;

    [SerializeField]
    private bool _assignLRPointsAtStart;

    private void Start()
    {
        Invoke("LateStart", 0.1f);
    }

    public bool CoverPointsAvailable()
    {
        // Checks only the last slot on each side, because GetCoverPoint fills slots in index order
        // and nothing here clears them. Both sides must still have a free slot: for example, with
        // 3 left and 2 right points, taking R[1] makes this false even if left slots are free.
        return CoverPointsL.Length > 0 && CoverPointsR.Length > 0 && !CoverPointsTakenL[CoverPointsL.Length - 1] && !CoverPointsTakenR[CoverPointsR.Length - 1];
    }

    public Vector3 GetCoverPoint(Transform supplicant, Transform opponent)
    {
        // If the unit's x exactly equals this object's x, neither side branch runs and the cover's
        // own position is returned.
        Transform transformCoverPoint = transform;
        int index = -1;

        Vector3 pos = transformCoverPoint.position;

        if (CoverPointsAvailable())
        {
            if (transform.position.x < supplicant.transform.position.x)
            {
                // A unit to the right of the cover gets a left point, which is on the far side.
                // CoverPointsAvailable guarantees a free slot here, so the loop always replaces
                // this default.
                transformCoverPoint = CoverPointsL[0];
                for (int i = 0; i < CoverPointsL.Length; i++)
                {
                    if (!CoverPointsTakenL[i])
                    {
                        transformCoverPoint = CoverPointsL[i];
                        CoverPointsTakenL[i] = true;
                        break;
                    }
                }
            }
            else if (transform.position.x > supplicant.transform.position.x)
            {
                transformCoverPoint = CoverPointsR[0];
                for (int i = 0; i < CoverPointsR.Length; i++)
                {
                    if (!CoverPointsTakenR[i])
                    {
                        transformCoverPoint = CoverPointsR[i];
                        CoverPointsTakenR[i] = true;
                        break;
                    }
                }
            }
            pos = transformCoverPoint.position;
        }
        else
        {
            if (transform.position.x > supplicant.transform.position.x)
            {
                pos = transform.position;
                // Example: Random.value 0.5 puts the spot 2.5 units left and 3 units further along
                // z; the offsets range over 2 to 3 on x and 2 to 4 on z.
                pos.x -= 2 + 1 * UnityEngine.Random.value;
                pos.z += 2 + 2 * UnityEngine.Random.value;
            }
            else
            {
                pos = transform.position;
                pos.x += 2 + 1 * UnityEngine.Random.value;
                pos.z += 2 + 2 * UnityEngine.Random.value;
            }
        }

        return pos;
    }

    /// <summary>
    /// Points whose x equals this object's x go to the left list. The taken arrays are rebuilt
    /// here, all false and sized to the final lists.
    /// </summary>
    private void LateStart()
    {
        if (_assignLRPointsAtStart)
        {
            List<Transform> coverLList = new List<Transform>();
            List<Transform> coverRList = new List<Transform>();

            for (int i = 0; i < CoverPointsToAssign.Length; i++)
            {
                if (CoverPointsToAssign[i].position.x > transform.position.x)
                {
                    coverRList.Add(CoverPointsToAssign[i]);
                }
                else
                {
                    coverLList.Add(CoverPointsToAssign[i]);
                }
            }

            CoverPointsL = coverLList.ToArray();
            CoverPointsR = coverRList.ToArray();
        }

        CoverPointsTakenL = new bool[CoverPointsL.Length];
        CoverPointsTakenR = new bool[CoverPointsR.Length];

        // Registering last means any cover found through GameModel.CrouchCoverList already has its
        // taken arrays.
        GameModel.CrouchCoverList.Add(this);
    }
}
