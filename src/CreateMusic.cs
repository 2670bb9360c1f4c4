/*
 * Makes sure an object named "Music" exists and parents it to this object at local zero. If no
 * object has that name, one is created from the "Music/Music" path and renamed; an existing one is
 * re-parented instead.
 */
using UnityEngine;

public class CreateMusic : MonoBehaviour
{
    private void Start()
    {
        GameObject music = GameObject.Find("Music");
        Debug.Log("music == null = " + (music == null));
        if (music == null)
        {
            music = GameFactory.CreateGameObject("Music/Music", transform.position, Quaternion.identity);
            music.transform.parent = this.transform;
            music.transform.localPosition = Vector3.zero;
            // Setting this name lets later GameObject.Find("Music") calls find this instance.
            music.name = "Music";
        }
        else
        {
            music.transform.parent = transform;
            music.transform.localPosition = Vector3.zero;
        }
    }

    private void Update()
    {

    }
}
