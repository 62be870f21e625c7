using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public abstract class SerializableDictionaryBase<TKey, TValue, TValueStorage> : SerializableDictionaryBase, IDictionary<TKey, TValue>, IDictionary, ISerializationCallbackReceiver, IDeserializationCallback, ISerializable
{
    /// <summary>
    /// Unity does not serialize this field, because it has no SerializeField attribute and
    /// Dictionary is not a type Unity serializes. Only m_keys and m_values are saved.
    /// </summary>
    Dictionary<TKey, TValue> m_dict;

    [SerializeField]
    TKey[] m_keys;
    [SerializeField]
    TValueStorage[] m_values;

    public SerializableDictionaryBase() { }
    public SerializableDictionaryBase(IDictionary<TKey, TValue> dict) { }

    public void CopyFrom(IDictionary<TKey, TValue> dict) { }

    /// <summary>
    /// Unity calls this after loading and OnBeforeSerialize before saving.
    /// </summary>
    public void OnAfterDeserialize() { }

    public void OnBeforeSerialize() { }

    /// <summary>
    /// Subclasses decide how a value is held at index i of the storage array. This lets values
    /// Unity cannot serialize directly be wrapped, for example in Storage.
    /// </summary>
    protected abstract void SetValue(TValueStorage[] storage, int i, TValue value);
    protected abstract TValue GetValue(TValueStorage[] storage, int i);

    public ICollection<TKey> Keys => null;
    public ICollection<TValue> Values => null;

    public int Count => 0;

    public bool IsReadOnly => false;

    public TValue this[TKey key] { get => default(TValue); set { } }

    public void Add(TKey key, TValue value) { }
    public bool ContainsKey(TKey key) => false;
    public bool Remove(TKey key) => false;
    public bool TryGetValue(TKey key, out TValue value) { value = default(TValue); return false; }
    public void Add(KeyValuePair<TKey, TValue> item) { }
    public void Clear() { }
    public bool Contains(KeyValuePair<TKey, TValue> item) { return false; }
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { }
    public bool Remove(KeyValuePair<TKey, TValue> item) => false;
    public void IncrementInt(TKey key, int amount = 1) { }

    public TValue GetOrDefault(TKey key) => default(TValue);

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return null; }

    public bool IsFixedSize => false;

    ICollection IDictionary.Keys => null;

    ICollection IDictionary.Values => null;

    public bool IsSynchronized => false;

    public object SyncRoot => null;

    public object this[object key] { get => null; set { } }

    public void Add(object key, object value) { }
    public bool Contains(object key) => false;

    IDictionaryEnumerator IDictionary.GetEnumerator() => null;

    public void Remove(object key) { }

    public void CopyTo(Array array, int index) { }

    public void OnDeserialization(object sender) { }

    /// <summary>
    /// Standard ISerializable constructor that .NET formatters use when deserializing.
    /// </summary>
    protected SerializableDictionaryBase(SerializationInfo info, StreamingContext context) { }

    public void GetObjectData(SerializationInfo info, StreamingContext context) { }

    public override string ToString() { return null; }

    IEnumerator IEnumerable.GetEnumerator() => null;
}

public static class SerializableDictionary
{
    /// <summary>
    /// Wraps a value in a class with one public field so that Unity can serialize it as an array
    /// element.
    /// </summary>
    public class Storage<T> : SerializableDictionaryBase.Storage
    {
        public T data;
    }
}
