/*
 * Montage framing modes, numbered 0 to 3, for the montage import.
 */
namespace Welrodex.Magick.Q8
{
    public enum MontageMode
    {
        UndefinedMode,
        FrameMode,
        UnframeMode,
        ConcatenateMode
    }
}
