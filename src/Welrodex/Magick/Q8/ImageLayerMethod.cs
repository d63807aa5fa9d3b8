/*
 * Layer operations numbered 0 to 16 in order; FormProgress merges its layers with FlattenLayer,
 * value 14.
 */
namespace Welrodex.Magick.Q8
{
    public enum ImageLayerMethod
    {
        UndefinedLayer,
        CoalesceLayer,
        CompareAnyLayer,
        CompareClearLayer,
        CompareOverlayLayer,
        DisposeLayer,
        OptimizeLayer,
        OptimizeImageLayer,
        OptimizePlusLayer,
        OptimizeTransLayer,
        RemoveDupsLayer,
        RemoveZeroLayer,
        CompositeLayer,
        MergeLayer,
        FlattenLayer,
        MosaicLayer,
        TrimBoundsLayer
    }
}
