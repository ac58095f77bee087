// Stands in for Android.Graphics.Matrix (Mono.Android, android.graphics.Matrix): a 3x3 transform,
// values in row-major order (MSCALE_X, MSKEW_X, MTRANS_X, MSKEW_Y, MSCALE_Y, MTRANS_Y, MPERSP_0..2).
// The math is done here.
using System;

namespace Android.Graphics
{
    public partial class Matrix : Java.Lang.Object
    {
        private readonly float[] m_values = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        public void SetValues(float[] values)
        {
            Array.Copy(values, m_values, 9);
        }

        public void GetValues(float[] values)
        {
            Array.Copy(m_values, values, 9);
        }

        public void Reset()
        {
            SetValues(new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 });
        }

        public void SetTranslate(float dx, float dy)
        {
            SetValues(new float[] { 1, 0, dx, 0, 1, dy, 0, 0, 1 });
        }

        public void SetScale(float sx, float sy)
        {
            SetValues(new float[] { sx, 0, 0, 0, sy, 0, 0, 0, 1 });
        }

        /// <summary>
        /// this = other x this: other is applied after the current transform.
        /// </summary>
        public bool PostConcat(Matrix other)
        {
            SetValues(Multiply(other.m_values, m_values));
            return true;
        }

        public bool PreConcat(Matrix other)
        {
            SetValues(Multiply(m_values, other.m_values));
            return true;
        }

        private static float[] Multiply(float[] a, float[] b)
        {
            var r = new float[9];
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    float sum = 0;
                    for (int k = 0; k < 3; k++)
                        sum += a[row * 3 + k] * b[k * 3 + col];
                    r[row * 3 + col] = sum;
                }
            }
            return r;
        }
    }
}
