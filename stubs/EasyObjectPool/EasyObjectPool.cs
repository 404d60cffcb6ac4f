// Stand-in for EasyObjectPool (MarchingBytes): pools of GameObjects. CreatePools clones each
// pool's prefab poolSize times under the pool's transform, inactive; GetObjectFromPool hands a free
// clone out active (making a new one when the pool is empty and may grow); ReturnObjectToPool puts
// it back inactive.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MarchingBytes
{
    public class EasyObjectPool : MonoBehaviour
    {
        public List<PoolInfo> poolInfo = new List<PoolInfo>();

        private readonly Dictionary<string, Stack<PoolObject>> m_pools = new Dictionary<string, Stack<PoolObject>>();

        public event Action<string, GameObject> EventOnPoolObjectCreated;
        public event Action<string, GameObject> EventOnPoolObjectReturnPool;

        /// <summary>The set-up of the named pool; a name not set up yet gets a new, empty one.</summary>
        public PoolInfo GetPoolInfoByName(string poolName)
        {
            foreach (PoolInfo info in poolInfo)
            {
                if (info.poolName == poolName)
                {
                    return info;
                }
            }
            var created = new PoolInfo { poolName = poolName };
            poolInfo.Add(created);
            return created;
        }

        /// <summary>Makes the pools not made yet, for every set-up that has a prefab.</summary>
        public void CreatePools()
        {
            foreach (PoolInfo info in poolInfo)
            {
                if (info.prefab == null || m_pools.ContainsKey(info.poolName))
                {
                    continue;
                }
                var stack = new Stack<PoolObject>();
                m_pools[info.poolName] = stack;
                for (int i = 0; i < info.poolSize; i++)
                {
                    PoolObject po = CreateObject(info);
                    po.isPooled = true;
                    stack.Push(po);
                }
            }
        }

        /// <summary>The free objects of the named pool, or null for a pool not made.</summary>
        public Stack<PoolObject> GetObjectPoolByName(string poolName)
        {
            Stack<PoolObject> stack;
            return m_pools.TryGetValue(poolName, out stack) ? stack : null;
        }

        /// <summary>A free object of the pool, active; null when the pool is unknown, or empty and fixed.</summary>
        public GameObject GetObjectFromPool(string poolName)
        {
            Stack<PoolObject> stack;
            if (!m_pools.TryGetValue(poolName, out stack))
            {
                Debug.LogError("EasyObjectPool: no pool " + poolName);
                return null;
            }
            PoolObject po = null;
            while (stack.Count > 0 && po == null)
            {
                // A pooled object destroyed from outside is skipped.
                po = stack.Pop();
            }
            if (po == null)
            {
                PoolInfo info = GetPoolInfoByName(poolName);
                if (info.fixedSize || info.prefab == null)
                {
                    return null;
                }
                po = CreateObject(info);
            }
            po.isPooled = false;
            po.gameObject.SetActive(true);
            return po.gameObject;
        }

        /// <summary>
        /// Puts an object back in its pool, inactive; with backToPoolRoot it is moved under the
        /// pool's transform again, else it stays where it is.
        /// </summary>
        public void ReturnObjectToPool(GameObject go, bool backToPoolRoot = true)
        {
            PoolObject po = go != null ? go.GetComponent<PoolObject>() : null;
            Stack<PoolObject> stack;
            if (po == null || !m_pools.TryGetValue(po.poolName, out stack))
            {
                Debug.LogWarning("EasyObjectPool: " + (go != null ? go.name : "null") + " is not an object of this pool");
                return;
            }
            if (po.isPooled)
            {
                Debug.LogWarning("EasyObjectPool: " + go.name + " is already in pool " + po.poolName);
                return;
            }
            if (EventOnPoolObjectReturnPool != null)
            {
                EventOnPoolObjectReturnPool(po.poolName, go);
            }
            go.SetActive(false);
            if (backToPoolRoot)
            {
                go.transform.SetParent(transform, false);
            }
            po.isPooled = true;
            stack.Push(po);
        }

        private PoolObject CreateObject(PoolInfo info)
        {
            GameObject go = Instantiate(info.prefab, transform, false);
            go.name = info.prefab.name;
            PoolObject po = go.GetComponent<PoolObject>();
            if (po == null)
            {
                po = go.AddComponent<PoolObject>();
            }
            po.poolName = info.poolName;
            // The handlers see the new object as instantiated (its children found as active ones).
            if (EventOnPoolObjectCreated != null)
            {
                EventOnPoolObjectCreated(info.poolName, go);
            }
            go.SetActive(false);
            return po;
        }
    }
}
