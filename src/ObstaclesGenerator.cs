/*
 * Scatters random scenery prefabs as children of this object, which survives scene loads. Init
 * rebuilds only when GameModel.Level differs from the last level built, after _delayTime. A
 * rebuild destroys the old children and places Count obstacles ahead along x. With _backAlgo it
 * also places ten more behind the origin.
 */
using UnityEngine;

public class ObstaclesGenerator : MonoBehaviour {

	[SerializeField]
	private GameObject[] _obstaclesPrefabs;
	[SerializeField]
	private int Count = 60;
	[SerializeField]
	private int ZDistMax = 60;
	[SerializeField]
	private float _spacing = 4;
	[SerializeField]
	private float _spacingFactor = 10;
	[SerializeField]
	private bool _translateRandomY;
	[SerializeField]
	private bool _random90Degree;
	[SerializeField]
	private bool _translateSmallY;
	[SerializeField]
	private bool _usePavement;


	[SerializeField]
	private float _delayTime = 0.01f;

	private int _currentLevel = -1;
	[SerializeField]
	private bool _backAlgo = true;
	[SerializeField]
	private float _pavementMin = 1.8f;
	[SerializeField]
	private float _pavementMax = 23.3f;
	private void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}

	public void Init() {
		if (GameModel.Level != _currentLevel) {
			Invoke("CreateNewObstacles",_delayTime);
			// Recorded when the build is scheduled, so a second Init for the same level before the
			// delayed build runs does not schedule another.
			_currentLevel = GameModel.Level;
		}
	}


	private void Start () {
		Init();
	}

	private void Update () {
	}

	private void CreateNewObstacles() {
		foreach (Transform child in transform) {
			GameObject.Destroy(child.gameObject);
		}
		for(int i=0;i<Count;++i) {
			Vector3 pos = transform.position;
			int prefabIndex = Random.Range(0,_obstaclesPrefabs.Length);
			// Gaps widen with the index: with spacing 4 and factor 10, obstacle 10 lands between
			// 40 and 140 units ahead.
			pos.x = pos.x + i*_spacing+i*Random.value*_spacingFactor;
			pos.z = pos.z + Random.value*ZDistMax;
			if (_translateRandomY) {
				pos.y = pos.y - (2+Random.value*2);
			}
			if (_translateSmallY) {
				pos.y = pos.y + Random.value*0.1f;
			}
			if (_usePavement) {
				// Tests the generator's own z, not the obstacle's, so one generator either keeps
				// all heights or flattens all of them to 0.25.
				if (transform.position.z > _pavementMin && transform.position.z < _pavementMax) {
					
				} else {
					pos.y = 0.25f;
				}
			}
			if (_obstaclesPrefabs[prefabIndex] == null) {
				// A null prefab ends the whole build, including the back row.
				return;
			}
			GameObject go = Instantiate(_obstaclesPrefabs[prefabIndex],pos,Quaternion.identity);
			if (_random90Degree && Random.value > 0.5f) {
				
				go.transform.Rotate(0.0f,90f,0.0f);
			}
			go.transform.parent = transform;
		}

		if (_backAlgo) {
			for(int i=0;i<10;++i) {
				Vector3 pos = transform.position;
				int prefabIndex = Random.Range(0,_obstaclesPrefabs.Length);
				// Each back obstacle sits at least 5 units behind the origin, and the offset grows
				// by up to 14 per index.
				pos.x = pos.x - (i*4+i*Random.value*10)-5;
				pos.z = pos.z + Random.value*ZDistMax;
				if (_translateRandomY) {
					pos.y = pos.y - (2+Random.value*2);
				}
				if (_translateSmallY) {
					pos.y = pos.y + Random.value*0.01f;
				}
				if (_obstaclesPrefabs[prefabIndex] == null) {
					return;
				}
				GameObject go = Instantiate(_obstaclesPrefabs[prefabIndex],pos,Quaternion.identity);
				if (_random90Degree && Random.value > 0.5f) {
					
					go.transform.Rotate(0.0f,90f,0.0f);
				}
				go.transform.parent = transform;
			}
		}
	}

}
