/*
 * On start, scatters eight gold objects at random points near this object, each turned to a random
 * angle about the vertical axis.
 */
using UnityEngine;

public class GoldField : MonoBehaviour
{
    [SerializeField]
    private bool _isPlayerGold = true;

    float radius = 20;

    void Start()
    {
        int goldCount = 8;

        for(int i = 0; i < goldCount; i++)
        {
            CreateGold();
        }
    }

    void CreateGold()
    {
        Vector3 pos = transform.position;

        // X and z offsets are drawn independently from -20 to 20, so the points fill a square; y
        // is unchanged.
        pos.x += Random.Range(-radius, radius);
        pos.z += Random.Range(-radius, radius);

        GameObject gold = GameFactory.CreateGameObject("Game/Gold/Gold0", pos);
        gold.transform.Rotate(0, Random.Range(0, 360), 0);
    }

   
}
