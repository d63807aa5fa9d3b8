/*
 * Function kinds for the function imports, numbered 0 to 4.
 */
namespace Welrodex.Magick.Q8
{
    public enum MagickFunction
    {
        UndefinedFunction,
        PolynomialFunction,
        SinusoidFunction,
        ArcsinFunction,
        ArctanFunction
    }
}
