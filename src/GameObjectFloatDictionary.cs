/*
 * A GameObject-to-float form of the generic base that Unity can serialize.
 */
using System;
using UnityEngine;


[Serializable]
public class GameObjectFloatDictionary : SerializableDictionary<GameObject, float>
{
}
