/*
 * Reuses inactive copies per prefab. CreateObject pops a copy that was put away, or instantiates a
 * new one and records which prefab it came from. DestroyObject deactivates and unparents a copy
 * and stacks it under its prefab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.ObjectPool
{
    /// <summary>Keeps the copies of prefabs that are put away, and hands them out again before making new ones.</summary>
    public sealed class ObjectPoolModel : IObjectPoolModel
    {
        /// <summary>
        /// Only copies made here are listed, which lets DestroyObject tell the pool's own copies
        /// from any other object.
        /// </summary>
        private readonly Dictionary<GameObject, GameObject> prefabOfCopy = new Dictionary<GameObject, GameObject>();
        private readonly Dictionary<GameObject, Stack<GameObject>> putAway = new Dictionary<GameObject, Stack<GameObject>>();

        public GameObject CreateObject(GameObject prefab)
        {
            Stack<GameObject> copies;
            GameObject obj;
            if (putAway.TryGetValue(prefab, out copies) && copies.Count > 0)
            {
                obj = copies.Pop();
            }
            else
            {
                obj = Object.Instantiate(prefab);
                prefabOfCopy[obj] = prefab;
            }
            // A reused copy gets no reset here beyond being made active, and it stays unparented
            // until the caller sets a parent.
            obj.SetActive(true);
            return obj;
        }

        public void DestroyObject(GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.SetParent(null);
            GameObject prefab;
            if (!prefabOfCopy.TryGetValue(obj, out prefab))
            {
                // An object the pool did not create is destroyed for real rather than kept.
                Object.Destroy(obj);
                return;
            }
            if (!putAway.ContainsKey(prefab))
                putAway[prefab] = new Stack<GameObject>();
            putAway[prefab].Push(obj);
        }
    }
}
