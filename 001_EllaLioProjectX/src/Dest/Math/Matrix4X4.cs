// Stand-in for Dest.Math (double-precision geometry): a 4x4 matrix acting on column vectors;
// mRC is row R, column C.
namespace Dest.Math
{
    /// <summary>
    /// A value type: assigning copies all sixteen entries, and default(Matrix4X4) is the zero
    /// matrix, not identity.
    /// </summary>
    public struct Matrix4X4
    {
        public double m00, m01, m02, m03;
        public double m10, m11, m12, m13;
        public double m20, m21, m22, m23;
        public double m30, m31, m32, m33;

        /// <summary>
        /// Built anew on every read, so changing the returned copy never alters later reads.
        /// </summary>
        public static Matrix4X4 identity
        {
            get
            {
                var m = new Matrix4X4();
                m.m00 = 1.0;
                m.m11 = 1.0;
                m.m22 = 1.0;
                m.m33 = 1.0;
                return m;
            }
        }

        public double this[int row, int column]
        {
            get
            {
                // Row-major offset: (1, 2) gives 1 * 4 + 2 = 6, which is entry m12. An offset
                // outside 0..15 throws IndexOutOfRangeException naming both indices.
                switch (row * 4 + column)
                {
                    case 0: return m00;
                    case 1: return m01;
                    case 2: return m02;
                    case 3: return m03;
                    case 4: return m10;
                    case 5: return m11;
                    case 6: return m12;
                    case 7: return m13;
                    case 8: return m20;
                    case 9: return m21;
                    case 10: return m22;
                    case 11: return m23;
                    case 12: return m30;
                    case 13: return m31;
                    case 14: return m32;
                    case 15: return m33;
                    default: throw new System.IndexOutOfRangeException("Matrix4X4 index " + row + "," + column);
                }
            }
            set
            {
                // Same mapping as the getter; SetColumn and the matrix product write through it.
                switch (row * 4 + column)
                {
                    case 0: m00 = value; break;
                    case 1: m01 = value; break;
                    case 2: m02 = value; break;
                    case 3: m03 = value; break;
                    case 4: m10 = value; break;
                    case 5: m11 = value; break;
                    case 6: m12 = value; break;
                    case 7: m13 = value; break;
                    case 8: m20 = value; break;
                    case 9: m21 = value; break;
                    case 10: m22 = value; break;
                    case 11: m23 = value; break;
                    case 12: m30 = value; break;
                    case 13: m31 = value; break;
                    case 14: m32 = value; break;
                    case 15: m33 = value; break;
                    default: throw new System.IndexOutOfRangeException("Matrix4X4 index " + row + "," + column);
                }
            }
        }

        /// <summary>
        /// Writes column index from the top, x into row 0 through w into row 3. Matrices from
        /// Matrix4X4ex.CreateSRT carry their translation in column 3.
        /// </summary>
        public void SetColumn(int index, Vector4D column)
        {
            this[0, index] = column.x;
            this[1, index] = column.y;
            this[2, index] = column.z;
            this[3, index] = column.w;
        }

        /// <summary>The point transformed, with the projective divide.</summary>
        public Vector3D MultiplyPoint(Vector3D p)
        {
            // p is taken as (x, y, z, 1), so column 3 adds the translation.
            double x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
            double y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
            double z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
            double w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
            // The divide by w runs only when w is neither 1 nor 0. An affine matrix gives w = 1
            // and skips it, and w = 0 returns x, y, z undivided.
            if (w != 1.0 && w != 0.0)
            {
                return new Vector3D(x / w, y / w, z / w);
            }
            return new Vector3D(x, y, z);
        }

        /// <summary>The direction transformed by the 3x3 part (no translation).</summary>
        public Vector3D MultiplyVector(Vector3D v)
        {
            // Column 3 and row 3 are not read, so translation and any projective part are ignored.
            return new Vector3D(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }

        /// <summary>The inverse; a singular matrix gives the zero matrix.</summary>
        public Matrix4X4 inverse
        {
            get
            {
                Matrix4X4 result;
                // The determinant that Inverse returns is dropped. For a singular matrix, result
                // stays all zero.
                Inverse(this, out result);
                return result;
            }
        }

        /// <summary>Computes the inverse by cofactors and returns the determinant.</summary>
        static double Inverse(Matrix4X4 m, out Matrix4X4 result)
        {
            // s0..s5 are the 2x2 minors of rows 0 and 1, and c0..c5 those of rows 2 and 3, each
            // over one pair of columns. The determinant and every cofactor are built from these
            // twelve products.
            double s0 = m.m00 * m.m11 - m.m10 * m.m01;
            double s1 = m.m00 * m.m12 - m.m10 * m.m02;
            double s2 = m.m00 * m.m13 - m.m10 * m.m03;
            double s3 = m.m01 * m.m12 - m.m11 * m.m02;
            double s4 = m.m01 * m.m13 - m.m11 * m.m03;
            double s5 = m.m02 * m.m13 - m.m12 * m.m03;
            double c5 = m.m22 * m.m33 - m.m32 * m.m23;
            double c4 = m.m21 * m.m33 - m.m31 * m.m23;
            double c3 = m.m21 * m.m32 - m.m31 * m.m22;
            double c2 = m.m20 * m.m33 - m.m30 * m.m23;
            double c1 = m.m20 * m.m32 - m.m30 * m.m22;
            double c0 = m.m20 * m.m31 - m.m30 * m.m21;
            // Laplace expansion over complementary column pairs. For identity only s0 = 1 and c5 =
            // 1 are nonzero, so det = 1.
            double det = s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
            result = new Matrix4X4();
            // Near-singular matrices stop here, leaving result as the zero matrix.
            if (System.Math.Abs(det) < 1e-300)
            {
                return det;
            }
            double inv = 1.0 / det;
            // Each entry is the cofactor of the transposed position times 1 / det, which is the
            // adjugate divided by the determinant.
            result.m00 = (m.m11 * c5 - m.m12 * c4 + m.m13 * c3) * inv;
            result.m01 = (-m.m01 * c5 + m.m02 * c4 - m.m03 * c3) * inv;
            result.m02 = (m.m31 * s5 - m.m32 * s4 + m.m33 * s3) * inv;
            result.m03 = (-m.m21 * s5 + m.m22 * s4 - m.m23 * s3) * inv;
            result.m10 = (-m.m10 * c5 + m.m12 * c2 - m.m13 * c1) * inv;
            result.m11 = (m.m00 * c5 - m.m02 * c2 + m.m03 * c1) * inv;
            result.m12 = (-m.m30 * s5 + m.m32 * s2 - m.m33 * s1) * inv;
            result.m13 = (m.m20 * s5 - m.m22 * s2 + m.m23 * s1) * inv;
            result.m20 = (m.m10 * c4 - m.m11 * c2 + m.m13 * c0) * inv;
            result.m21 = (-m.m00 * c4 + m.m01 * c2 - m.m03 * c0) * inv;
            result.m22 = (m.m30 * s4 - m.m31 * s2 + m.m33 * s0) * inv;
            result.m23 = (-m.m20 * s4 + m.m21 * s2 - m.m23 * s0) * inv;
            result.m30 = (-m.m10 * c3 + m.m11 * c1 - m.m12 * c0) * inv;
            result.m31 = (m.m00 * c3 - m.m01 * c1 + m.m02 * c0) * inv;
            result.m32 = (-m.m30 * s3 + m.m31 * s1 - m.m32 * s0) * inv;
            result.m33 = (m.m20 * s3 - m.m21 * s1 + m.m22 * s0) * inv;
            return det;
        }

        public static Matrix4X4 operator *(Matrix4X4 a, Matrix4X4 b)
        {
            var r = new Matrix4X4();
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    // Each entry is a row of a times a column of b, so (a * b) * v equals a * (b *
                    // v) and b acts first. Reads and writes go through the indexer.
                    r[row, col] = a[row, 0] * b[0, col] + a[row, 1] * b[1, col] + a[row, 2] * b[2, col] + a[row, 3] * b[3, col];
                }
            }
            return r;
        }

        public static Vector4D operator *(Matrix4X4 m, Vector4D v)
        {
            // The full column-vector product, including w and with no perspective divide, unlike
            // MultiplyPoint.
            return new Vector4D(
                m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
                m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
                m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
                m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
        }
    }
}
