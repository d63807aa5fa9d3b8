/*
 * A double x and y in order, passed as coordinate arrays.
 */
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [StructLayout(LayoutKind.Sequential)]
    public struct PointInfo
    {
        public double x;
        public double y;
    }
}
