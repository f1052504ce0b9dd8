/*
 * Keeps one list of instances per prefab. On each spawn it reuses the first inactive instance of
 * that prefab, or instantiates and records a new one, then parents and places it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns instances of prefabs, reusing an inactive instance of the same prefab first.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    private readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public GameObject SetSpawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent, bool isActive)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }
        // Drops entries destroyed elsewhere, which Unity's object test treats as false, before
        // searching.
        pool.RemoveAll(go => !go);
        GameObject spawn = pool.Find(go => !go.activeSelf);
        if (spawn == null)
        {
            spawn = Instantiate(prefab);
            pool.Add(spawn);
        }
        spawn.transform.SetParent(parent);
        spawn.transform.position = position;
        spawn.transform.rotation = rotation;
        spawn.SetActive(isActive);
        return spawn;
    }
}
