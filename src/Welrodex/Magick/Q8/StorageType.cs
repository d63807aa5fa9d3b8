/*
 * Pixel element types for pixel transfers, numbered 0 to 7.
 */
namespace Welrodex.Magick.Q8
{
    public enum StorageType
    {
        UndefinedPixel,
        CharPixel,
        DoublePixel,
        FloatPixel,
        IntegerPixel,
        LongPixel,
        QuantumPixel,
        ShortPixel
    }
}
