using System.Collections.Generic;

/// <summary>
/// A two-way map: each first key has one second key and the other way round, so either side
/// finds its partner. Looking up a null or unknown key gives the default (null) rather than an
/// exception. Global namespace, since the canvas code and the video remote control both use it.
/// </summary>
public class DualMap<K1, K2>
{
    private Dictionary<K1, K2> _map1 = new Dictionary<K1, K2>();
    private Dictionary<K2, K1> _map2 = new Dictionary<K2, K1>();

    public K2 this[K1 key]
    {
        get
        {
            K2 value;
            if (key != null && _map1.TryGetValue(key, out value))
            {
                return value;
            }
            return default(K2);
        }
    }

    public K1 this[K2 key]
    {
        get
        {
            K1 value;
            if (key != null && _map2.TryGetValue(key, out value))
            {
                return value;
            }
            return default(K1);
        }
    }

    /// <summary>
    /// A key that is already mapped is moved to its new partner.
    /// </summary>
    public void Add(K1 key1, K2 key2)
    {
        Remove(key1);
        Remove(key2);
        _map1[key1] = key2;
        _map2[key2] = key1;
    }

    public void Remove(K1 key)
    {
        K2 other;
        if (key != null && _map1.TryGetValue(key, out other))
        {
            _map1.Remove(key);
            _map2.Remove(other);
        }
    }

    public void Remove(K2 key)
    {
        K1 other;
        if (key != null && _map2.TryGetValue(key, out other))
        {
            _map2.Remove(key);
            _map1.Remove(other);
        }
    }

    public bool Contains(K1 key)
    {
        return key != null && _map1.ContainsKey(key);
    }

    public bool Contains(K2 key)
    {
        return key != null && _map2.ContainsKey(key);
    }

    public void Reset()
    {
        _map1.Clear();
        _map2.Clear();
    }

    public IDictionary<K1, K2> GetMap1()
    {
        return _map1;
    }

    public IDictionary<K2, K1> GetMap2()
    {
        return _map2;
    }
}
