/*
 * Gives a Dictionary that Unity can serialize. Live data sits in m_dict; OnBeforeSerialize copies
 * it into the parallel arrays m_keys and m_values, and OnAfterDeserialize rebuilds m_dict from
 * them and drops the arrays. Values pass through GetValue and SetValue, so a subclass may keep
 * each value in another form, TValueStorage; SerializableDictionary keeps them unchanged. Every
 * dictionary member forwards to m_dict, and .NET runtime serialization goes to it directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// The non-generic root, so that editors and Storage can name every serializable dictionary.
/// </summary>
public abstract class SerializableDictionaryBase
{
    /// <summary>
    /// Empty base type; SerializableDictionary.Storage&lt;T&gt; derives from it to wrap one value.
    /// </summary>
    public abstract class Storage {}

    /// <summary>
    /// Opens Dictionary's serialization constructor to the subclasses.
    /// </summary>
    protected class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
        public Dictionary() {}
        public Dictionary(IDictionary<TKey, TValue> dict) : base(dict) {}
        public Dictionary(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}

[Serializable]
public abstract class SerializableDictionaryBase<TKey, TValue, TValueStorage> : SerializableDictionaryBase, IDictionary<TKey, TValue>, IDictionary, ISerializationCallbackReceiver, IDeserializationCallback, ISerializable
{
    /// <summary>
    /// Holds the live entries; the two arrays below only carry them through Unity serialization.
    /// </summary>
    Dictionary<TKey, TValue> m_dict;

    [SerializeField]
    TKey[] m_keys;
    [SerializeField]
    TValueStorage[] m_values;

    public SerializableDictionaryBase() { m_dict = new Dictionary<TKey, TValue>(); }
    public SerializableDictionaryBase(IDictionary<TKey, TValue> dict) { m_dict = new Dictionary<TKey, TValue>(dict); }

    /// <summary>
    /// Clears and refills the existing m_dict instead of replacing it.
    /// </summary>
    public void CopyFrom(IDictionary<TKey, TValue> dict)
    {
        m_dict.Clear();
        foreach (var kvp in dict)
        {
            m_dict[kvp.Key] = kvp.Value;
        }
    }

    public void OnAfterDeserialize()
    {
        // Rebuilds only when both arrays exist and have equal length; with 3 keys and 2 values,
        // m_dict and the arrays are left as they are.
        if (m_keys != null && m_values != null && m_keys.Length == m_values.Length)
        {
            m_dict.Clear();
            int n = m_keys.Length;
            for (int i = 0; i < n; ++i)
            {
                // Uses the indexer, so a repeated key keeps its last value: keys [a, a] with
                // values [1, 2] give a = 2.
                m_dict[m_keys[i]] = GetValue(m_values, i);
            }

            // Drops the arrays; the next OnBeforeSerialize builds them again from m_dict.
            m_keys = null;
            m_values = null;
        }
    }

    /// <summary>
    /// Runs on every Unity serialization; index i pairs the i-th key with the i-th value in the
    /// dictionary's enumeration order.
    /// </summary>
    public void OnBeforeSerialize()
    {
        int n = m_dict.Count;
        m_keys = new TKey[n];
        m_values = new TValueStorage[n];

        int i = 0;
        foreach (var kvp in m_dict)
        {
            m_keys[i] = kvp.Key;
            SetValue(m_values, i, kvp.Value);
            ++i;
        }
    }

    /// <summary>
    /// Convert between a TValue and the storage element at index i; each subclass picks the storage
    /// form.
    /// </summary>
    protected abstract void SetValue(TValueStorage[] storage, int i, TValue value);
    protected abstract TValue GetValue(TValueStorage[] storage, int i);

    public ICollection<TKey> Keys => ((IDictionary<TKey, TValue>)m_dict).Keys;
    public ICollection<TValue> Values => ((IDictionary<TKey, TValue>)m_dict).Values;

    public int Count => ((IDictionary<TKey, TValue>)m_dict).Count;

    public bool IsReadOnly => ((IDictionary<TKey, TValue>)m_dict).IsReadOnly;

    public TValue this[TKey key] { get => ((IDictionary<TKey, TValue>)m_dict)[key]; set => ((IDictionary<TKey, TValue>)m_dict)[key] = value; }

    public void Add(TKey key, TValue value) { ((IDictionary<TKey, TValue>)m_dict).Add(key, value); }
    public bool ContainsKey(TKey key) => ((IDictionary<TKey, TValue>)m_dict).ContainsKey(key);
    public bool Remove(TKey key) => ((IDictionary<TKey, TValue>)m_dict).Remove(key);
    public bool TryGetValue(TKey key, out TValue value) { return ((IDictionary<TKey, TValue>)m_dict).TryGetValue(key, out value); }
    public void Add(KeyValuePair<TKey, TValue> item) { ((IDictionary<TKey, TValue>)m_dict).Add(item); }
    public void Clear() { ((IDictionary<TKey, TValue>)m_dict).Clear(); }
    public bool Contains(KeyValuePair<TKey, TValue> item) { return ((IDictionary<TKey, TValue>)m_dict).Contains(item); }
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { ((IDictionary<TKey, TValue>)m_dict).CopyTo(array, arrayIndex); }
    public bool Remove(KeyValuePair<TKey, TValue> item) => ((IDictionary<TKey, TValue>)m_dict).Remove(item);
    /// <summary>
    /// For int values: adds amount to the key's count, a missing key counting from 0.
    /// </summary>
    public void IncrementInt(TKey key, int amount = 1) { m_dict[key] = (TValue)(object)(Convert.ToInt32(GetOrDefault(key)) + amount); }

    /// <summary>
    /// A missing key yields default(TValue), such as 0 for int or null for a reference type.
    /// </summary>
    public TValue GetOrDefault(TKey key) => m_dict.TryGetValue(key, out var value) ? value : default(TValue);

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return ((IDictionary<TKey, TValue>)m_dict).GetEnumerator(); }

    public bool IsFixedSize => ((IDictionary)m_dict).IsFixedSize;

    ICollection IDictionary.Keys => ((IDictionary)m_dict).Keys;

    ICollection IDictionary.Values => ((IDictionary)m_dict).Values;

    public bool IsSynchronized => ((IDictionary)m_dict).IsSynchronized;

    public object SyncRoot => ((IDictionary)m_dict).SyncRoot;

    /// <summary>
    /// The non-generic members go through Dictionary's IDictionary implementation, which checks key
    /// and value types at run time.
    /// </summary>
    public object this[object key] { get => ((IDictionary)m_dict)[key]; set => ((IDictionary)m_dict)[key] = value; }

    public void Add(object key, object value) { ((IDictionary)m_dict).Add(key, value); }
    public bool Contains(object key) => ((IDictionary)m_dict).Contains(key);

    IDictionaryEnumerator IDictionary.GetEnumerator() => ((IDictionary)m_dict).GetEnumerator();

    public void Remove(object key) { ((IDictionary)m_dict).Remove(key); }

    public void CopyTo(Array array, int index) { ((IDictionary)m_dict).CopyTo(array, index); }

    /// <summary>
    /// .NET runtime serialization path, apart from Unity's: GetObjectData writes the inner
    /// dictionary, the protected constructor reads it back, and this call completes it.
    /// </summary>
    public void OnDeserialization(object sender) { ((IDeserializationCallback)m_dict).OnDeserialization(sender); }

    protected SerializableDictionaryBase(SerializationInfo info, StreamingContext context) { m_dict = new Dictionary<TKey, TValue>(info, context); }

    public void GetObjectData(SerializationInfo info, StreamingContext context) { ((ISerializable)m_dict).GetObjectData(info, context); }

    /// <summary>
    /// Each pair prints as KeyValuePair does, so two entries read "[a, 1], [b, 2]".
    /// </summary>
    public override string ToString() { return string.Join(", ", m_dict); }

    IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)m_dict).GetEnumerator();
}

/// <summary>
/// A dictionary whose values Unity serializes as they are.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : SerializableDictionaryBase<TKey, TValue, TValue>
{
    public SerializableDictionary() {}
    public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict) {}
    protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context) {}

    /// <summary>
    /// Storage and value types are the same, so values are read and written unchanged.
    /// </summary>
    protected override TValue GetValue(TValue[] storage, int i) => storage[i];
    protected override void SetValue(TValue[] storage, int i, TValue value) => storage[i] = value;
}

public static class SerializableDictionary
{
    /// <summary>
    /// Wraps one value of T in its public data field.
    /// </summary>
    public class Storage<T> : SerializableDictionaryBase.Storage
    {
        public T data;
    }
}
