using UnityEngine;

namespace TelraTia.Math
{
    /// <summary>
    /// A line segment from a start point to an end point.
    /// </summary>
    public class Line
    {
        private Vector2 m_Start;
        private Vector2 m_End;

        public Line(Vector2 start, Vector2 end)
        {
            m_Start = start;
            m_End = end;
        }

        /// <summary>
        /// Dot product of the two segments' directions: positive when they point the same way.
        /// </summary>
        public static float Dot(Line a, Line b)
        {
            return (a.m_End.x - a.m_Start.x) * (b.m_End.x - b.m_Start.x) + (a.m_End.y - a.m_Start.y) * (b.m_End.y - b.m_Start.y);
        }
    }
}
