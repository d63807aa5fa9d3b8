/*
 * Image types numbered 0 to 11; FormProgress sets TrueColorMatteType, value 7, on each layer.
 */
namespace Welrodex.Magick.Q8
{
    public enum ImageType
    {
        UndefinedType,
        BilevelType,
        GrayscaleType,
        GrayscaleMatteType,
        PaletteType,
        PaletteMatteType,
        TrueColorType,
        TrueColorMatteType,
        ColorSeparationType,
        ColorSeparationMatteType,
        OptimizeType,
        PaletteBilevelMatteType
    }
}
