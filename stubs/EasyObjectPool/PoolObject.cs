// Stand-in for EasyObjectPool (MarchingBytes): the mark a pooled clone carries: its pool and
// whether it is in the pool (free) or handed out.
using UnityEngine;

namespace MarchingBytes
{
    public class PoolObject : MonoBehaviour
    {
        public string poolName;
        public bool isPooled;
    }
}
