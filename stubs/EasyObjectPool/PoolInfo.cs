// Stand-in for EasyObjectPool (MarchingBytes): how one pool is set up: its name, the prefab it
// clones, how many clones it makes up front and whether it may grow past that.
using System;
using UnityEngine;

namespace MarchingBytes
{
    [Serializable]
    public class PoolInfo
    {
        public string poolName;
        public GameObject prefab;
        public int poolSize;
        public bool fixedSize;
    }
}
