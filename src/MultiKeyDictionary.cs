/*
 * Two-level dictionary that maps an outer key to an inner dictionary of second key to value.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading an outer key that is absent adds and returns an empty inner dictionary, so lookups
    /// never throw but do grow the map.
    /// </summary>
    public Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!base.ContainsKey(key))
                base.Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> value;
            base.TryGetValue(key, out value);

            return value;
        }
    }

    /// <summary>
    /// Returns false without adding anything when the outer key is absent.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> value;
        base.TryGetValue(key1, out value);

        return (value != null && value.ContainsKey(key2));
    }
}
