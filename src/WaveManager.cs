/*
 * Builds a fixed pool of twenty inactive wave objects once, in the constructor, and reuses them:
 * CreateWave places and activates the first inactive one, and an object only becomes available
 * again once it is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

// Manages spawning waves.
public class WaveManager {

    List<GameObject> pool;
    const int poolAmount = 20;
    public WaveManager()
    {
        var poolHolder = new GameObject("pool");

        pool = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            var go = new GameObject(i.ToString(), new System.Type[] { typeof(WaveController), typeof(SpriteRenderer) });
            var collider = go.AddComponent<CapsuleCollider2D>();
            collider.isTrigger = true;
            // The trigger capsule sits 2.1 units left of the object's origin, in local space, so
            // it shrinks along with the scale set in CreateWave.
            collider.offset = new Vector2(-2.1f, 0f);
            collider.size = new Vector2(4, 4);
            // Pooled objects are children of the holder, which is why CreateWave sets local rather
            // than world transform values.
            go.transform.SetParent(poolHolder.transform);
            go.SetActive(false);

            pool.Add(go);
        }
    }

    public void CreateWave(Vector2 position, Quaternion rotation)
    {
        // Scans in index order; if all twenty objects are active, the loop finds none and no wave
        // is created.
        for (int i = 0; i < poolAmount; i++)
        {
            var go = pool[i];
            if (!go.activeInHierarchy)
            {
                go.transform.localPosition = position;
                go.transform.localRotation = rotation;
                go.transform.localScale = new Vector2(.1f, .1f);
                go.SetActive(true);
                break;
            }
        }
    }
}
