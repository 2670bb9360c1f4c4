/*
 * A UnitTypes-to-float form of the serializable dictionary base.
 */
using System;
using UnityEngine;


[Serializable]
public class GameObjectUnitDamageFactorDictionary : SerializableDictionary<UnitTypes, float>
{
}
