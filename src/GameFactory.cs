/*
 * Instantiates a prefab, loaded by path from a Resources folder, at the given position. It uses
 * either no rotation or the given one, and returns the new copy.
 */
using UnityEngine;


public class GameFactory {

    public static GameObject CreateGameObject(string path, Vector3 position)
    {
        GameObject origin = Resources.Load(path) as GameObject;
        return GameObject.Instantiate(origin, position, Quaternion.identity);
    }
    public static GameObject CreateGameObject(string path, Vector3 position, Quaternion rotation)
    {
        GameObject origin = Resources.Load(path) as GameObject;
        return GameObject.Instantiate(origin, position, rotation);
    }

}
