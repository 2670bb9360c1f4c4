/*
 * Only in the editor, pauses play _timeDelay seconds after Start through Debug.Break.
 */
using UnityEngine;

public class InvokePause : MonoBehaviour {

    [SerializeField] float _timeDelay = 0.2f;	// Use this for initialization
	void Start ()
    {
        if (Application.isEditor)
        {
            Invoke("Pause", _timeDelay);
        }
	}

    void Pause()
    {
        Debug.Break();
    }
	
}
