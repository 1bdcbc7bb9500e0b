using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject pool by prefab: Destroy deactivates an object and keeps it for the next Instantiate
/// of the same prefab, which activates it again (so OnEnable runs on each reuse).
/// </summary>
public static class MyPool
{
    private static Dictionary<GameObject, Stack<GameObject>> _free = new Dictionary<GameObject, Stack<GameObject>>();
    private static Dictionary<GameObject, GameObject> _prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Instantiate(GameObject prefab)
    {
        return Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
    }

    public static GameObject Instantiate(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        Stack<GameObject> free;
        if (_free.TryGetValue(prefab, out free))
        {
            while (free.Count > 0)
            {
                GameObject obj = free.Pop();
                // Objects of an unloaded scene are gone.
                if (obj == null) continue;
                obj.transform.position = pos;
                obj.transform.rotation = rot;
                obj.SetActive(true);
                return obj;
            }
        }

        GameObject created = Object.Instantiate(prefab, pos, rot);
        _prefabOf[created] = prefab;
        return created;
    }

    public static void Destroy(GameObject obj)
    {
        GameObject prefab;
        if (!_prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        if (!_free.ContainsKey(prefab))
            _free.Add(prefab, new Stack<GameObject>());
        _free[prefab].Push(obj);
    }
}
