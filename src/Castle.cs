/*
 * Each frame, once lives reach zero or below, spawns a fracture and an explosion, may set victory,
 * then destroys this object.
 */
using UnityEngine;

public class Castle : MonoBehaviour {

	public float lives;
	public float size;
	public GameObject fracture;
	[SerializeField]
	private bool _victoryOnDestroy;
	
	void Update () {
		if (lives <= 0) {
			lives = 0;
			// Objects named "Castle gate" or "1" get an unrotated fracture; others keep their yaw.
			if (fracture && gameObject.name != "Castle gate" && gameObject.name != "1") {
				Instantiate (fracture, transform.position, Quaternion.Euler (0f, transform.eulerAngles.y, 0f));
			}else if(fracture) {
				Instantiate (fracture, transform.position, Quaternion.Euler (0f, 0f, 0f));
			}
			var pos = transform.position;
			// Explosion appears 3 units above the pivot.
			pos.y += 3;
			GameFactory.CreateGameObject("Game/Explosion",pos);
			if (_victoryOnDestroy && tag == "Enemy Castle") {
				Manager.victory = true;
			}
			Destroy(gameObject);
		}
	}
}
