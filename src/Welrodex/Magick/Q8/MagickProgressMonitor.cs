/*
 * Cdecl callback receiving progress text, offset, span and the client data pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate bool MagickProgressMonitor(string text, MagickOffsetType offset, MagickSizeType span, IntPtr client_data);
}
