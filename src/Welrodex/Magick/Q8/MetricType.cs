/*
 * Comparison metrics 0 to 9; UndefinedErrorMetric aliases 0 and PerceptualHashErrorMetric sits
 * apart at 0xff, 255.
 */
namespace Welrodex.Magick.Q8
{
    public enum MetricType
    {
        UndefinedMetric,
        AbsoluteErrorMetric,
        MeanAbsoluteErrorMetric,
        MeanErrorPerPixelMetric,
        MeanSquaredErrorMetric,
        PeakAbsoluteErrorMetric,
        PeakSignalToNoiseRatioMetric,
        RootMeanSquaredErrorMetric,
        NormalizedCrossCorrelationErrorMetric,
        FuzzErrorMetric,
        UndefinedErrorMetric = 0,
        PerceptualHashErrorMetric = 0xff
    }
}
