/*
 * Distortion methods numbered from 0 in order; BilinearReverseDistortion follows the alias at 6
 * and is 7.
 */
namespace Welrodex.Magick.Q8
{
    public enum DistortImageMethod
    {
        UndefinedDistortion,
        AffineDistortion,
        AffineProjectionDistortion,
        ScaleRotateTranslateDistortion,
        PerspectiveDistortion,
        PerspectiveProjectionDistortion,
        BilinearForwardDistortion,
        /// <summary>
        /// Alias of 6, so switch cases on both names do not compile together.
        /// </summary>
        BilinearDistortion = BilinearForwardDistortion,
        BilinearReverseDistortion,
        PolynomialDistortion,
        ArcDistortion,
        PolarDistortion,
        DePolarDistortion,
        Cylinder2PlaneDistortion,
        Plane2CylinderDistortion,
        BarrelDistortion,
        BarrelInverseDistortion,
        ShepardsDistortion,
        ResizeDistortion,
        SentinelDistortion
    }
}
