/*
 * Equality comparer for VirtualBuffCategory values that compares them directly and hashes each one
 * to its underlying integer.
 */
using EllaLio.ProjectX.Common;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public struct VirtualBuffCategoryTypeComparer : IEqualityComparer<VirtualBuffCategory>
    {
        public bool Equals(VirtualBuffCategory x, VirtualBuffCategory y)
        {
            return x == y;
        }

        public int GetHashCode(VirtualBuffCategory obj)
        {
            return (int)obj;
        }
    }
}
