/*
 * Channel bit flags; several names alias one bit, e.g. Red, Gray and Cyan are all 1.
 */
namespace Welrodex.Magick.Q8
{
    public enum ChannelType
    {
        UndefinedChannel,
        RedChannel = 0x0001,
        GrayChannel = 0x0001,
        CyanChannel = 0x0001,
        GreenChannel = 0x0002,
        MagentaChannel = 0x0002,
        BlueChannel = 0x0004,
        YellowChannel = 0x0004,
        AlphaChannel = 0x0008,
        OpacityChannel = 0x0008,
        MatteChannel = 0x0008,
        BlackChannel = 0x0020,
        IndexChannel = 0x0020,
        CompositeChannels = 0x002F,
        AllChannels = 0x7ffffff,
        TrueAlphaChannel = 0x0040,
        RGBChannels = 0x0080,
        GrayChannels = 0x0080,
        SyncChannels = 0x0100,
        /// <summary>
        /// All bits plus Sync, minus Opacity: (0x7ffffff | 0x100) &amp; ~0x8 = 0x7fffff7.
        /// </summary>
        DefaultChannels = ((AllChannels | SyncChannels) & ~OpacityChannel)
    }
}
