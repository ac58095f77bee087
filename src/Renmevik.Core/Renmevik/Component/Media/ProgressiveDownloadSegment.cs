/*
 * A value type pairing an integer id with a start and end position, with an overlap test against
 * another segment and value equality over all three fields.
 */
namespace Renmevik.Component.Media
{
    public struct ProgressiveDownloadSegment
    {
        public ProgressiveDownloadSegment(int id, double start, double end)
        {
            this.m_id = id;
            this.m_start = start;
            this.m_end = end;
        }

        /// <summary>
        /// The ranges are treated as closed, so segments that only touch count as overlapping:
        /// [0,5] and [5,8] intersect.
        /// </summary>
        public bool Intersects(ref ProgressiveDownloadSegment seg)
        {
            return this.m_start <= seg.m_end && this.m_end >= seg.m_start;
        }

        public static bool operator ==(ProgressiveDownloadSegment seg, ProgressiveDownloadSegment seg2)
        {
            return seg.m_id == seg2.m_id && seg.m_start == seg2.m_start && seg.m_end == seg2.m_end;
        }

        public static bool operator !=(ProgressiveDownloadSegment seg, ProgressiveDownloadSegment seg2)
        {
            return !(seg == seg2);
        }

        public override bool Equals(object obj)
        {
            return obj is ProgressiveDownloadSegment && this == (ProgressiveDownloadSegment)obj;
        }

        public override int GetHashCode()
        {
            // Only the id is hashed; segments that compare equal share an id, so they hash alike.
            return m_id;
        }

        public int m_id;
        public double m_start;
        public double m_end;
    }
}
