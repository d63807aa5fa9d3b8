/*
 * Statistics for one image channel, laid out in declaration order so it lines up with the native
 * record.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [StructLayout(LayoutKind.Sequential)]
    public struct ChannelStatistics
    {
        /// <summary>
        /// 64 bits wide to match size_t.
        /// </summary>
        public UInt64 depth;
        public double minima;
        public double maxima;
        public double sum;
        public double sum_squared;
        public double sum_cubed;
        public double sum_fourth_power;
        public double mean;
        public double variance;
        public double standard_deviation;
        public double kurtosis;
        public double skewness;
        public double entropy;
    }
}
