using UnityEngine;

public class EnemyTail : MonoBehaviour
{
    [SerializeField]
    private Transform _head;
    [SerializeField]
    private EnemyTailMain _tailMain;

    private float _maxDist = 4.3f;

    private void Start()
    {
        //detach from main zombie, so we don't have to worry about deletion
        transform.parent = null;
    }

    private void Update()
    {
        if (_head == null)
        {
            Destroy(this.gameObject);
        }
        else if (Vector3.Distance(this.transform.position, _head.position) > _maxDist && _tailMain.LastTailTime > 0.13f) //reduce tail bugs
        {
            this.transform.position = _head.position;
            _tailMain.LastTailTime = 0;
        }
    }
}
