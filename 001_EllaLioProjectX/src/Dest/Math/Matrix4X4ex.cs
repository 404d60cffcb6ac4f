// Stand-in for Dest.Math (double-precision geometry): building transform matrices.
namespace Dest.Math
{
    public static class Matrix4X4ex
    {
        /// <summary>The matrix that scales uniformly, then rotates, then translates.</summary>
        public static void CreateSRT(double scale, Quaternion rotation, Vector3D translation, out Matrix4X4 result)
        {
            // Normalizing keeps the rotation part orthonormal for any nonzero input, so only scale
            // sets the size. A near-zero quaternion becomes identity.
            Quaternion q = Quaternion.Normalize(rotation);
            double xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            double xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            double wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            result = new Matrix4X4();
            result.m00 = (1.0 - 2.0 * (yy + zz)) * scale;
            result.m01 = 2.0 * (xy - wz) * scale;
            result.m02 = 2.0 * (xz + wy) * scale;
            result.m10 = 2.0 * (xy + wz) * scale;
            result.m11 = (1.0 - 2.0 * (xx + zz)) * scale;
            result.m12 = 2.0 * (yz - wx) * scale;
            result.m20 = 2.0 * (xz - wy) * scale;
            result.m21 = 2.0 * (yz + wx) * scale;
            result.m22 = (1.0 - 2.0 * (xx + yy)) * scale;
            // Translation fills column 3, and m33 is 1 with the rest of row 3 zero, so
            // MultiplyPoint sees w = 1. Example: identity rotation, scale 2 and translation (1, 0,
            // 0) map (1, 1, 1) to (3, 2, 2).
            result.m03 = translation.x;
            result.m13 = translation.y;
            result.m23 = translation.z;
            result.m33 = 1.0;
        }
    }
}
