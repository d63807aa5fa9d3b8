/*
 * Bridges managed callers to native wand functions (the *_dll methods) that read pixels, metadata,
 * blobs and library information, plus a family that writes pixels. Each non-null string argument
 * is copied into unmanaged ANSI memory before the native call and freed in a finally block, so
 * that buffer outlives the call but never the method. Native results arrive as pointers: strings,
 * pointer arrays and numeric buffers are copied into new managed objects, and most are then handed
 * to MagickRelinquishMemory. Lengths and counts come back through ref parameters filled by the
 * native call, which must happen before any copy reads them. A zero result pointer leaves the
 * return value null.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    public partial class Wand
    {

        /// <summary>
        /// Returns the authentic pixel cache region as an explicit immutable pixel data array (e.g. char* [RGB]).
        /// </summary>
        public static bool MagickGetAuthenticPixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, byte[] pixels)
        {
            // Declared without a value; both try branches assign it, and an exception from the
            // native call propagates after the finally runs, so the return below is never reached
            // unassigned.
            bool retValue;
            // Starts as IntPtr.Zero so the finally block can tell whether an unmanaged copy of map
            // was made; a null map is forwarded to native code as a zero pointer, with no default
            // map substituted here.
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                // StringToHGlobalAnsi copies the map into a NUL-terminated ANSI buffer, so a map
                // such as "RGB" becomes three bytes plus a terminator.
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // When pixels is null the IntPtr overload is used so native code receives a zero
                // buffer pointer. The array length is not checked against columns times rows times
                // map length, so a 4x2 region with map "RGB" needs at least 24 elements and sizing
                // it is left to the caller.
                if (pixels != null)
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Runs even if the native call throws, releasing the ANSI copy of map; it is
                // skipped when map was null because nothing was allocated.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            // The native success flag is returned as is; a false result is not turned into an
            // exception, so callers check it and can query MagickGetException on the same wand.
            return retValue;
        }

        /// <summary>
        /// Returns the authentic pixel cache region as an explicit immutable pixel data array (e.g. char* [RGB]).
        /// </summary>
        public static bool MagickGetAuthenticPixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, ushort[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // The ushort[] argument binds to the matching _dll overload by element type;
                // storage is forwarded unchecked, so it must describe 16-bit elements for native
                // code to step through the buffer with the right stride.
                if (pixels != null)
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Frees only the map copy, on success and failure alike; the pixel array stays
                // managed and needs no cleanup here.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the authentic pixel cache region as an explicit immutable pixel data array (e.g. char* [RGB]).
        /// </summary>
        public static bool MagickGetAuthenticPixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, uint[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // For uint[] the buffer holds 32-bit elements, so a 10x10 region with map "RGBA"
                // needs 400 of them; neither the array length nor storage is validated before the
                // call.
                if (pixels != null)
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Only memory allocated in this method is released; the wand handle is left for
                // its owner to dispose.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the authentic pixel cache region as an explicit immutable pixel data array (e.g. char* [RGB]).
        /// </summary>
        public static bool MagickGetAuthenticPixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, ulong[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                // A null map stays IntPtr.Zero and is forwarded as such.
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // ulong[] elements are 64 bits wide; the element type decides at compile time
                // which _dll overload is bound, so changing the array type changes the native
                // binding.
                if (pixels != null)
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            // No managed check in this method can produce false on its own; the value comes
            // straight from native code.
            return retValue;
        }

        /// <summary>
        /// Returns the authentic pixel cache region as an explicit immutable pixel data array (e.g. char* [RGB]).
        /// </summary>
        public static bool MagickGetAuthenticPixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, float[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // For float[] the wrapper performs no scaling or conversion of values; whatever
                // native code uses for floating storage reaches the caller unchanged.
                if (pixels != null)
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // The finally keeps the ANSI allocation from leaking when the native call throws.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the authentic pixel cache region as an explicit immutable pixel data array (e.g. char* [RGB]).
        /// </summary>
        public static bool MagickGetAuthenticPixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, double[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // double[] is the widest element type in this family; as with the others, storage
                // must agree with it or the native stride will not match the array.
                if (pixels != null)
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Same cleanup rule as the other overloads: FreeHGlobal pairs with
                // StringToHGlobalAnsi, never with native-returned memory.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the ImageMagick copyright.
        /// </summary>
        public static string MagickGetCopyright()
        {
            // Stays null when native code returns a zero pointer.
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            // The returned pointer is only read: unlike the wand getters in this class, it is not
            // passed to MagickRelinquishMemory after copying.
            intPtrValue = MagickGetCopyright_dll();
            if (intPtrValue != IntPtr.Zero)
                retValue = Marshal.PtrToStringAnsi(intPtrValue);
            return retValue;
        }

        /// <summary>
        /// Returns any error status associated with the wand.
        /// </summary>
        public static string MagickGetException(MagickWandHandle wand, ref ExceptionType severity)
        {
            // Null is returned when native code reports no description pointer.
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // severity is passed by reference and filled in by native code during this call.
                intPtrValue = MagickGetException_dll(wand, ref severity);
                // PtrToStringAnsi copies up to the first NUL byte into a managed string, so
                // releasing the native buffer afterwards does not affect retValue.
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                // Native-returned strings go to MagickRelinquishMemory, while buffers created here
                // with StringToHGlobalAnsi go to FreeHGlobal; keeping each pointer paired with its
                // own deallocator matters when editing these finally blocks.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the current image filename.
        /// </summary>
        public static string MagickGetFilename(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // The native filename string is copied, then released in the finally even if the
                // copy throws.
                intPtrValue = MagickGetFilename_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the wand font.
        /// </summary>
        public static string MagickGetFont(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // Same copy-then-relinquish sequence as the filename getter.
                intPtrValue = MagickGetFont_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the wand format.
        /// </summary>
        public static string MagickGetFormat(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // A zero pointer leaves the result null rather than an empty string.
                intPtrValue = MagickGetFormat_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the ImageMagick home URL.
        /// </summary>
        public static string MagickGetHomeURL()
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // This library-level string takes no wand argument.
                intPtrValue = MagickGetHomeURL_dll();
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the Image artifact.
        /// </summary>
        public static string MagickGetImageArtifact(MagickWandHandle wand, string artifact)
        {
            string retValue = null;
            IntPtr intPtrArtifact = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (artifact != null)
                    intPtrArtifact = Marshal.StringToHGlobalAnsi(artifact);
                // A null artifact name reaches native code as a zero pointer.
                intPtrValue = MagickGetImageArtifact_dll(wand, intPtrArtifact);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                // Two independent allocations are freed: the ANSI key made here and the native
                // result; either can be zero while the other is not, hence the separate checks.
                if (intPtrArtifact != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrArtifact);
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns all the Image artifacts that match the specified pattern associated with a wand.
        /// </summary>
        public static string[] MagickGetImageArtifacts(MagickWandHandle wand, string pattern, ref uint number_artifacts)
        {
            string[] retValue = null;
            IntPtr intPtrPattern = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (pattern != null)
                    intPtrPattern = Marshal.StringToHGlobalAnsi(pattern);
                // number_artifacts is filled by native code and is the only source of the array
                // length; the returned block is read as that many consecutive pointers.
                intPtrValue = MagickGetImageArtifacts_dll(wand, intPtrPattern, ref number_artifacts);
                if (intPtrValue != IntPtr.Zero)
                {
                    // The uint count is cast to int; with a count of 3 in a 64-bit process the
                    // loop reads pointers at byte offsets 0, 8 and 16.
                    int count = (int)number_artifacts;
                    retValue = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Each slot holds a pointer to one NUL-terminated name; the stride is
                        // IntPtr.Size, so 4 or 8 bytes depending on process bitness.
                        IntPtr intPtrItem = Marshal.ReadIntPtr(intPtrValue, IntPtr.Size * i);
                        retValue[i] = Marshal.PtrToStringAnsi(intPtrItem);
                    }
                }
            }
            finally
            {
                if (intPtrPattern != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrPattern);
                // Only the outer pointer array is passed to MagickRelinquishMemory; the individual
                // string pointers read from it are not.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the named image attribute.
        /// </summary>
        public static string MagickGetImageAttribute(MagickWandHandle wand, string property)
        {
            string retValue = null;
            IntPtr intPtrProperty = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (property != null)
                    intPtrProperty = Marshal.StringToHGlobalAnsi(property);
                // A null property name is forwarded as a zero pointer.
                intPtrValue = MagickGetImageAttribute_dll(wand, intPtrProperty);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                // The key copy and the returned value are freed by different deallocators,
                // matching where each came from.
                if (intPtrProperty != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrProperty);
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the current image as a blob and its length in bytes.
        /// </summary>
        /// <seealso cref="MagickGetImagesBlob"/>
        public static byte[] MagickGetImageBlob(MagickWandHandle wand, ref UInt64 length)
        {
            byte[] retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // length is set by native code during the call and gives the byte count to copy.
                intPtrValue = MagickGetImageBlob_dll(wand, ref length);
                if (intPtrValue != IntPtr.Zero)
                {
                    // The UInt64 length is narrowed to int; in the default unchecked context a
                    // length of 2^31 becomes negative and the array allocation throws, so a blob
                    // must stay under int.MaxValue bytes to be returned.
                    int count = (int)length;
                    retValue = new byte[count];
                    // Marshal.Copy moves the bytes into managed memory, so retValue stays valid
                    // after the native blob is relinquished below.
                    Marshal.Copy(intPtrValue, retValue, 0, count);
                }
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Compares the image with a reference image and returns the distortion of each channel.
        /// </summary>
        public static double[] MagickGetImageChannelDistortions(MagickWandHandle wand, MagickWandHandle reference, MetricType metric)
        {
            double[] retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // The reference wand is compared against wand using the given metric entirely on
                // the native side.
                intPtrValue = MagickGetImageChannelDistortions_dll(wand, reference, metric);
                if (intPtrValue != IntPtr.Zero)
                {
                    // A fixed count of 48 doubles is copied whatever the image's channel layout;
                    // the native buffer has to hold at least that many values for the copy to stay
                    // in bounds.
                    const int count = 48;
                    retValue = new double[count];
                    Marshal.Copy(intPtrValue, retValue, 0, count);
                }
            }
            finally
            {
                // The whole native array is released in one call once its values have been copied.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the statistics of each channel of the image.
        /// </summary>
        public static ChannelStatistics[] MagickGetImageChannelStatistics(MagickWandHandle wand)
        {
            ChannelStatistics[] retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // Returns a pointer to a contiguous native array of statistics records.
                intPtrValue = MagickGetImageChannelStatistics_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                {
                    // The same fixed count of 48 entries is read as for channel distortions,
                    // independent of the image.
                    const int count = 48;
                    retValue = new ChannelStatistics[count];
                    // SizeOf gives the marshalled size of ChannelStatistics, which serves as the
                    // stride between consecutive native entries; it must match the native layout
                    // for each entry to be read from the right offset.
                    int size = Marshal.SizeOf(typeof(ChannelStatistics));
                    for (int i = 0; i < count; i++)
                    {
                        IntPtr itemPtr = IntPtr.Zero;

                        // The base address is widened to the pointer size before adding the
                        // offset; with a 100-byte record, entry 3 would start 300 bytes past the
                        // base.
                        if (IntPtr.Size == 4)
                            itemPtr = new IntPtr((int)intPtrValue + (size * i));
                        else if (IntPtr.Size == 8)
                            itemPtr = new IntPtr((long)intPtrValue + (size * i));

                        // PtrToStructure builds a new managed ChannelStatistics from the bytes at
                        // itemPtr, so the entries remain usable after the native array is
                        // released.
                        retValue[i] = (ChannelStatistics)Marshal.PtrToStructure(itemPtr, typeof(ChannelStatistics));
                    }
                }
            }
            finally
            {
                // Released only after all 48 entries have been copied out.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the filename of a particular image in a sequence.
        /// </summary>
        public static string MagickGetImageFilename(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // Reads the name for the image the wand currently points at; the copy is made
                // before the native string is released.
                intPtrValue = MagickGetImageFilename_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the format of a particular image in a sequence.
        /// </summary>
        public static string MagickGetImageFormat(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // Same pattern as the filename getter: copy, then relinquish in the finally.
                intPtrValue = MagickGetImageFormat_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts pixel data from a region of the image into the given array.
        /// </summary>
        public static bool MagickGetImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, byte[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                // The map is converted to ANSI before the call and freed afterwards.
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // A null array becomes a zero pointer through the IntPtr overload; otherwise the
                // byte[] overload binds, and the array must hold columns times rows times map
                // length elements, for example 12 for a 2x2 "RGB" region.
                if (pixels != null)
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Runs whether or not the native call succeeds.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts pixel data from a region of the image into the given array.
        /// </summary>
        public static bool MagickGetImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, ushort[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                // Same map handling as the byte[] overload.
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // ushort[] binds the 16-bit _dll overload; storage is passed through without being
                // checked against the element type.
                if (pixels != null)
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts pixel data from a region of the image into the given array.
        /// </summary>
        public static bool MagickGetImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, uint[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // uint[] binds the 32-bit _dll overload; a 5x1 "RGBA" region needs 20 elements.
                if (pixels != null)
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Only the unmanaged map copy needs freeing; the array is managed.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts pixel data from a region of the image into the given array.
        /// </summary>
        public static bool MagickGetImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, ulong[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // ulong[] binds the 64-bit _dll overload; the element count rule is unchanged.
                if (pixels != null)
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            // The native flag is returned without conversion.
            return retValue;
        }

        /// <summary>
        /// Extracts pixel data from a region of the image into the given array.
        /// </summary>
        public static bool MagickGetImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, float[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // float[] binds the single-precision _dll overload; no value conversion happens in
                // this wrapper.
                if (pixels != null)
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts pixel data from a region of the image into the given array.
        /// </summary>
        public static bool MagickGetImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, double[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // double[] binds the double-precision _dll overload; a null array still sends a
                // zero pointer.
                if (pixels != null)
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickGetImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            // False from native code is passed back, not thrown.
            return retValue;
        }

        /// <summary>
        /// Gets the named image profile.
        /// </summary>
        public static byte[] MagickGetImageProfile(MagickWandHandle wand, string name, ref UInt64 length)
        {
            byte[] retValue = null;
            IntPtr intPtrName = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (name != null)
                    intPtrName = Marshal.StringToHGlobalAnsi(name);
                // length is filled in by native code with the profile size in bytes.
                intPtrValue = MagickGetImageProfile_dll(wand, intPtrName, ref length);
                if (intPtrValue != IntPtr.Zero)
                {
                    // The UInt64 size is narrowed to int before allocation, so profiles must stay
                    // under int.MaxValue bytes.
                    int count = (int)length;
                    retValue = new byte[count];
                    // Copies the profile bytes out before the native buffer is relinquished.
                    Marshal.Copy(intPtrValue, retValue, 0, count);
                }
            }
            finally
            {
                // The name copy and the native profile are freed independently.
                if (intPtrName != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrName);
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns all the Image profiles that match the specified pattern associated with a wand.
        /// </summary>
        public static string[] MagickGetImageProfiles(MagickWandHandle wand, string pattern, ref uint number_profiles)
        {
            string[] retValue = null;
            IntPtr intPtrPattern = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (pattern != null)
                    intPtrPattern = Marshal.StringToHGlobalAnsi(pattern);
                // number_profiles is written by native code and sizes the result array.
                intPtrValue = MagickGetImageProfiles_dll(wand, intPtrPattern, ref number_profiles);
                if (intPtrValue != IntPtr.Zero)
                {
                    // A count of zero with a non-zero pointer yields an empty array, while a zero
                    // pointer yields null.
                    int count = (int)number_profiles;
                    retValue = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Reads one pointer per profile name at a stride of IntPtr.Size bytes.
                        IntPtr intPtrItem = Marshal.ReadIntPtr(intPtrValue, IntPtr.Size * i);
                        retValue[i] = Marshal.PtrToStringAnsi(intPtrItem);
                    }
                }
            }
            finally
            {
                if (intPtrPattern != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrPattern);
                // Releases the outer pointer array only.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns all the property values that match the specified pattern associated with a wand.
        /// </summary>
        public static string[] MagickGetImageProperties(MagickWandHandle wand, string pattern, ref uint number_properties)
        {
            string[] retValue = null;
            IntPtr intPtrPattern = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (pattern != null)
                    intPtrPattern = Marshal.StringToHGlobalAnsi(pattern);
                // number_properties is written by native code and drives how many pointers are
                // read.
                intPtrValue = MagickGetImageProperties_dll(wand, intPtrPattern, ref number_properties);
                if (intPtrValue != IntPtr.Zero)
                {
                    int count = (int)number_properties;
                    retValue = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Each pointer is converted to a managed string; offsets advance by
                        // IntPtr.Size, for example 0, 4, 8 in a 32-bit process.
                        IntPtr intPtrItem = Marshal.ReadIntPtr(intPtrValue, IntPtr.Size * i);
                        retValue[i] = Marshal.PtrToStringAnsi(intPtrItem);
                    }
                }
            }
            finally
            {
                if (intPtrPattern != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrPattern);
                // The outer array is released after all names are copied.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the named image property.
        /// </summary>
        public static string MagickGetImageProperty(MagickWandHandle wand, string property)
        {
            string retValue = null;
            IntPtr intPtrProperty = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (property != null)
                    intPtrProperty = Marshal.StringToHGlobalAnsi(property);
                // A null property name is forwarded as a zero pointer.
                intPtrValue = MagickGetImageProperty_dll(wand, intPtrProperty);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrProperty != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrProperty);
                // Released only after PtrToStringAnsi has made the managed copy.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the current images as a blob and its length in bytes.
        /// </summary>
        /// <seealso cref="MagickGetImageBlob"/>
        public static byte[] MagickGetImagesBlob(MagickWandHandle wand, ref UInt64 length)
        {
            byte[] retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // Unlike MagickGetImageBlob, this covers every image in the wand; length receives
                // the combined byte count.
                intPtrValue = MagickGetImagesBlob_dll(wand, ref length);
                if (intPtrValue != IntPtr.Zero)
                {
                    // The same int narrowing as the single-image blob applies.
                    int count = (int)length;
                    retValue = new byte[count];
                    Marshal.Copy(intPtrValue, retValue, 0, count);
                }
            }
            finally
            {
                // The native buffer is released after the bytes are copied.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the image signature.
        /// </summary>
        public static string MagickGetImageSignature(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // The signature text is copied, then the native string is relinquished.
                intPtrValue = MagickGetImageSignature_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns a value associated with a wand and the specified key.
        /// </summary>
        public static string MagickGetOption(MagickWandHandle wand, string key)
        {
            string retValue = null;
            IntPtr intPtrKey = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (key != null)
                    intPtrKey = Marshal.StringToHGlobalAnsi(key);
                // A null key is forwarded as a zero pointer.
                intPtrValue = MagickGetOption_dll(wand, intPtrKey);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                // Both allocations are freed with their own deallocators.
                if (intPtrKey != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrKey);
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Returns all the values that match the specified pattern associated with a wand.
        /// </summary>
        public static string[] MagickGetOptions(MagickWandHandle wand, string pattern, ref uint number_options)
        {
            string[] retValue = null;
            IntPtr intPtrPattern = IntPtr.Zero;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                if (pattern != null)
                    intPtrPattern = Marshal.StringToHGlobalAnsi(pattern);
                // number_options is written by native code and sizes the result array.
                intPtrValue = MagickGetOptions_dll(wand, intPtrPattern, ref number_options);
                if (intPtrValue != IntPtr.Zero)
                {
                    int count = (int)number_options;
                    retValue = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        // One pointer per matching option is read at IntPtr.Size intervals.
                        IntPtr intPtrItem = Marshal.ReadIntPtr(intPtrValue, IntPtr.Size * i);
                        retValue[i] = Marshal.PtrToStringAnsi(intPtrItem);
                    }
                }
            }
            finally
            {
                if (intPtrPattern != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrPattern);
                // Only the outer pointer array is relinquished.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the ImageMagick package name.
        /// </summary>
        public static string MagickGetPackageName()
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            intPtrValue = MagickGetPackageName_dll();
            if (intPtrValue != IntPtr.Zero)
                retValue = Marshal.PtrToStringAnsi(intPtrValue);
            return retValue;
        }

        /// <summary>
        /// Returns a description of the number depth the currently configured ImageMagick API.
        /// </summary>
        public static string MagickGetQuantumDepth(ref uint depth)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            // depth is written through the ref parameter; the returned description is copied but
            // not relinquished.
            intPtrValue = MagickGetQuantumDepth_dll(ref depth);
            if (intPtrValue != IntPtr.Zero)
                retValue = Marshal.PtrToStringAnsi(intPtrValue);
            return retValue;
        }

        /// <summary>
        /// Returns a description of the range of color values the currently configured ImageMagick API can represent.
        /// </summary>
        public static string MagickGetQuantumRange(ref uint range)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            // range is written through the ref parameter; the description pointer is copied but
            // not relinquished.
            intPtrValue = MagickGetQuantumRange_dll(ref range);
            if (intPtrValue != IntPtr.Zero)
                retValue = Marshal.PtrToStringAnsi(intPtrValue);
            return retValue;
        }

        /// <summary>
        /// Gets the ImageMagick release date.
        /// </summary>
        public static string MagickGetReleaseDate()
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            // Copied without releasing, like the other library-level information strings except
            // the home URL.
            intPtrValue = MagickGetReleaseDate_dll();
            if (intPtrValue != IntPtr.Zero)
                retValue = Marshal.PtrToStringAnsi(intPtrValue);
            return retValue;
        }

        /// <summary>
        /// Get the image horizontal and vertical sampling factor
        /// </summary>
        public static double[] MagickGetSamplingFactors(MagickWandHandle wand, ref uint number_factors)
        {
            double[] retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // number_factors is written by native code and gives how many doubles follow.
                intPtrValue = MagickGetSamplingFactors_dll(wand, ref number_factors);
                if (intPtrValue != IntPtr.Zero)
                {
                    // With two factors the copy reads 16 bytes, one double each for the horizontal
                    // and vertical factor.
                    int count = (int)number_factors;
                    retValue = new double[count];
                    Marshal.Copy(intPtrValue, retValue, 0, count);
                }
            }
            finally
            {
                // The native double array is released after copying.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Gets the ImageMagick API version.
        /// </summary>
        public static string MagickGetVersion(ref uint version)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            // version is written through the ref parameter; the returned text is copied but not
            // relinquished.
            intPtrValue = MagickGetVersion_dll(ref version);
            if (intPtrValue != IntPtr.Zero)
                retValue = Marshal.PtrToStringAnsi(intPtrValue);
            return retValue;
        }

        /// <summary>
        /// Identifies an image and returns a description of its attributes, such as
        /// width, height, size, and others.
        /// </summary>
        public static string MagickIdentifyImage(MagickWandHandle wand)
        {
            string retValue = null;
            IntPtr intPtrValue = IntPtr.Zero;
            try
            {
                // The full description is returned as one native string and copied whole.
                intPtrValue = MagickIdentifyImage_dll(wand);
                if (intPtrValue != IntPtr.Zero)
                    retValue = Marshal.PtrToStringAnsi(intPtrValue);
            }
            finally
            {
                // Released after the copy, even if the copy throws.
                if (intPtrValue != IntPtr.Zero)
                    MagickRelinquishMemory(intPtrValue);
            }
            return retValue;
        }

        /// <summary>
        /// Accepts pixel data and stores it in the image at the location you specify.
        /// </summary>
        public static bool MagickImportImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, byte[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // Data flows the other way from the Get*Pixels methods: the array supplies values
                // that native code stores into the image at x,y. A 2x3 region with map "RGB" reads
                // 18 elements; a null array sends a zero pointer.
                if (pixels != null)
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Frees the map copy; the supplied array is not modified or released here.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Accepts pixel data and stores it in the image at the location you specify.
        /// </summary>
        public static bool MagickImportImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, ushort[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // ushort[] binds the 16-bit import overload; storage must describe the same
                // element width.
                if (pixels != null)
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Only the map copy needs freeing.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Accepts pixel data and stores it in the image at the location you specify.
        /// </summary>
        public static bool MagickImportImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, uint[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // uint[] binds the 32-bit import overload; the array length is not checked against
                // the region.
                if (pixels != null)
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // The finally runs even if the native import throws.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Accepts pixel data and stores it in the image at the location you specify.
        /// </summary>
        public static bool MagickImportImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, ulong[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // ulong[] binds the 64-bit import overload.
                if (pixels != null)
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Releases the map copy on every path.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Accepts pixel data and stores it in the image at the location you specify.
        /// </summary>
        public static bool MagickImportImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, float[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // float[] binds the single-precision import overload; values are passed without
                // scaling.
                if (pixels != null)
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                // Same cleanup as the other import overloads.
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            return retValue;
        }

        /// <summary>
        /// Accepts pixel data and stores it in the image at the location you specify.
        /// </summary>
        public static bool MagickImportImagePixels(MagickWandHandle wand, int x, int y, UInt32 columns, UInt32 rows, string map, StorageType storage, double[] pixels)
        {
            bool retValue;
            IntPtr intPtrMap = IntPtr.Zero;
            try
            {
                if (map != null)
                    intPtrMap = Marshal.StringToHGlobalAnsi(map);
                // double[] binds the double-precision import overload; a null array still becomes
                // a zero pointer.
                if (pixels != null)
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, pixels);
                else
                    retValue = MagickImportImagePixels_dll(wand, x, y, columns, rows, intPtrMap, storage, IntPtr.Zero);
            }
            finally
            {
                if (intPtrMap != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtrMap);
            }
            // The native success flag is returned unchanged.
            return retValue;
        }
    }
}
