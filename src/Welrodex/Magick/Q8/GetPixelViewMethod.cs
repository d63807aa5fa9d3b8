/*
 * Cdecl callback given one pixel view and the caller's context.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool GetPixelViewMethod(PixelViewHandle source, IntPtr context);
}
