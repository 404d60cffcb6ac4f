/*
 * Wraps a public two-dimensional uint array and has no logic of its own.
 */
using System.Collections.Concurrent;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public class ForceArray2D
    {
        public uint[,] m_array;
    }
}
