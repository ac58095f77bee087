// Stands in for Android.Graphics.Path (Mono.Android): the figures a Canvas strokes or fills, kept
// as the list of their points (there is no rasteriser here).
using System.Collections.Generic;

namespace Android.Graphics
{
    public partial class Path : Java.Lang.Object
    {
        private readonly List<float[]> m_points = new List<float[]>();

        public void MoveTo(float x, float y)
        {
            m_points.Add(new[] { x, y });
        }

        public void LineTo(float x, float y)
        {
            m_points.Add(new[] { x, y });
        }

        public void Close()
        {
        }
    }
}
