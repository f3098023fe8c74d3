using System;
using System.Drawing;

namespace Utility
{
    /// <summary>
    /// Reading order of points on a page.
    /// </summary>
    public static class PointOrder
    {
        /// <summary>
        /// Returns the indices of the points in reading order: top to bottom, and left to right
        /// among points at the same height. order[k] is the index of the k-th point; points at the
        /// same place keep their original order.
        /// </summary>
        public static int[] Order(PointF[] points)
        {
            int[] order = new int[points.Length];
            for (int i = 0; i < order.Length; i++)
            {
                order[i] = i;
            }

            // Insertion sort keeps equal points in their original order.
            for (int i = 1; i < order.Length; i++)
            {
                int current = order[i];
                int j = i - 1;
                while (j >= 0 && Compare(points[order[j]], points[current]) > 0)
                {
                    order[j + 1] = order[j];
                    j--;
                }
                order[j + 1] = current;
            }
            return order;
        }

        private static int Compare(PointF a, PointF b)
        {
            int c = a.Y.CompareTo(b.Y);
            if (c == 0)
            {
                c = a.X.CompareTo(b.X);
            }
            return c;
        }
    }
}
