/*
 * Cdecl callback receiving source, duplex and destination pixel views plus the caller's context
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool DuplexTransferPixelViewMethod(PixelViewHandle source, PixelViewHandle duplex, PixelViewHandle destination, IntPtr context);
}
