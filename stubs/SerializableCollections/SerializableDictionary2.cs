// Stand-in for the SerializableCollections package's dictionary: a Dictionary that Unity can serialize.
using System;
using System.Collections.Generic;

namespace SerializableCollections
{
    [Serializable]
    public class SerializableDictionary2<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
