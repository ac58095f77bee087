// Stands in for Android.Opengl.Matrix (Mono.Android, android.opengl.Matrix): 4x4 float matrices in
// OpenGL's column-major order, stored in float arrays at an offset. The math is done here.
using System;

namespace Android.Opengl
{
    public partial class Matrix : Java.Lang.Object
    {
        public static void SetIdentityM(float[] sm, int smOffset)
        {
            for (int i = 0; i < 16; i++)
                sm[smOffset + i] = (i % 5 == 0) ? 1f : 0f;
        }

        /// <summary>
        /// result = lhs x rhs; result may be neither lhs nor rhs, as on Android.
        /// </summary>
        public static void MultiplyMM(float[] result, int resultOffset, float[] lhs, int lhsOffset, float[] rhs, int rhsOffset)
        {
            for (int col = 0; col < 4; col++)
            {
                for (int row = 0; row < 4; row++)
                {
                    float sum = 0f;
                    for (int k = 0; k < 4; k++)
                        sum += lhs[lhsOffset + k * 4 + row] * rhs[rhsOffset + col * 4 + k];
                    result[resultOffset + col * 4 + row] = sum;
                }
            }
        }

        public static void TranslateM(float[] m, int mOffset, float x, float y, float z)
        {
            for (int i = 0; i < 4; i++)
                m[mOffset + 12 + i] += m[mOffset + i] * x + m[mOffset + 4 + i] * y + m[mOffset + 8 + i] * z;
        }

        public static void ScaleM(float[] m, int mOffset, float x, float y, float z)
        {
            for (int i = 0; i < 4; i++)
            {
                m[mOffset + i] *= x;
                m[mOffset + 4 + i] *= y;
                m[mOffset + 8 + i] *= z;
            }
        }

        /// <summary>
        /// Rotates m in place by angle degrees around the axis (x, y, z).
        /// </summary>
        public static void RotateM(float[] m, int mOffset, float a, float x, float y, float z)
        {
            var r = new float[16];
            SetRotateM(r, 0, a, x, y, z);
            var t = new float[16];
            MultiplyMM(t, 0, m, mOffset, r, 0);
            Array.Copy(t, 0, m, mOffset, 16);
        }

        public static void SetRotateM(float[] rm, int rmOffset, float a, float x, float y, float z)
        {
            SetIdentityM(rm, rmOffset);
            double radians = a * Math.PI / 180.0;
            float s = (float)Math.Sin(radians);
            float c = (float)Math.Cos(radians);
            float length = (float)Math.Sqrt(x * x + y * y + z * z);
            // A zero-length axis is left as it is here, so the rotation part gets cos a on its
            // diagonal and zeros elsewhere. Android instead multiplies the axis by 1/length, which
            // fills the rotation part with NaN.
            if (length != 1f && length != 0f)
            {
                x /= length;
                y /= length;
                z /= length;
            }
            float nc = 1f - c;
            rm[rmOffset + 0] = x * x * nc + c;
            rm[rmOffset + 1] = y * x * nc + z * s;
            rm[rmOffset + 2] = x * z * nc - y * s;
            rm[rmOffset + 4] = x * y * nc - z * s;
            rm[rmOffset + 5] = y * y * nc + c;
            rm[rmOffset + 6] = y * z * nc + x * s;
            rm[rmOffset + 8] = x * z * nc + y * s;
            rm[rmOffset + 9] = y * z * nc - x * s;
            rm[rmOffset + 10] = z * z * nc + c;
        }
    }
}
