/*
 * Lets Unity serialize a Dictionary by copying it into parallel key and value arrays before
 * serializing and rebuilding it from them afterwards. [Serializable] subclasses set the key and
 * value types, and New creates one with an empty dictionary.
 */
using System.Collections.Generic;


public abstract class SerializableDictionary<K, V> : UnityEngine.ISerializationCallbackReceiver
{
    [UnityEngine.SerializeField]
    private K[] keys;

    [UnityEngine.SerializeField]
    private V[] values;

    public Dictionary<K, V> dictionary;

    public static T New<T>() where T : SerializableDictionary<K, V>, new()
    {
        var d = new T();
        d.dictionary = new Dictionary<K, V>();
        return d;
    }

    public void OnAfterDeserialize()
    {
        // The arrays are read by matching index, so entry i of keys pairs with entry i of values.
        int count = keys.Length;
        dictionary = new Dictionary<K, V>(count);
        for (int i = 0; i < count; ++i)
            dictionary[keys[i]] = values[i];
        // The arrays are cleared after the copy, so between serializations the dictionary is the
        // only live data.
        keys = null;
        values = null;
    }

    public void OnBeforeSerialize()
    {
        int count = dictionary.Count;
        keys = new K[count];
        values = new V[count];
        int i = 0;
        foreach (var kvp in dictionary)
        {
            keys[i] = kvp.Key;
            values[i] = kvp.Value;
            ++i;
        }
    }
}
