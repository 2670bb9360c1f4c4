/*
 * A string-to-int form of the generic base that Unity can serialize.
 */
using System;


[Serializable]
public class StringIntDictionary : SerializableDictionary<string, int>
{
}
