/*
 * Blows up a Character once its current target is within 6 units: it spawns the explosion prefab,
 * takes 25 lives from each player troop within 6 units, then calls Death on the character.
 */
using UnityEngine;

public class ExplodeNearEnemy : MonoBehaviour
{
    [SerializeField]
    private Character _character;
    [SerializeField]
    private GameObject _explosion;

    private void Start()
    {

    }

    private void Update()
    {
        if (_character.currentTarget != null && Vector3.Distance(this.transform.position, _character.currentTarget.transform.position) < 6.0f)
        {
            Explode();
        }
    }

    private void Explode()
    {
        GameObject explosion = Instantiate(_explosion, this.transform.position, Quaternion.identity);
        // The radius is measured from this object; null entries and troops without a Character
        // take no damage.
        for(int i = GameModel.PlayerTroops.Count - 1; i >= 0; i--)
        {
            // Example: a troop 5.9 units away loses 25 lives, while one exactly 6.0 away is
            // untouched.
            if(GameModel.PlayerTroops[i] != null && Vector3.Distance(this.transform.position, GameModel.PlayerTroops[i].position) < 6.0f)
            {
                Character character = GameModel.PlayerTroops[i].gameObject.GetComponent<Character>();
                if(character != null)
                {
                    character.lives -= 25.0f;
                }
            }
        }

        //also kill this unit
        _character.Death();
    }
}
