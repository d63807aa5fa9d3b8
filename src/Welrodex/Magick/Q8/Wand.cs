/*
 * Static wrappers that adapt managed arguments and results for native drawing, pixel-view and
 * image entry points, each forwarding to the matching _dll method with the same name. Most string
 * inputs become null-terminated ANSI copies in unmanaged memory, made with
 * Marshal.StringToHGlobalAnsi and freed with FreeHGlobal in a finally block; the two annotation
 * methods encode text as UTF-8 by hand instead. Strings and the dash array returned by native code
 * are copied into managed objects and then handed back through MagickRelinquishMemory. Null arrays
 * and delegates become IntPtr.Zero. The methods share no state and need no particular call order
 * among themselves.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Welrodex.Magick.Q8
{
    public partial class Wand
    {
        /// <summary>
        /// Draws text at (x, y) on the drawing wand. It builds its own UTF-8 buffer rather than
        /// using the ANSI helper the other string wrappers use, so non-ASCII characters reach the
        /// native call as multi-byte sequences. A null text sends a zero pointer, and no buffer is
        /// allocated.
        /// </summary>
        public static void DrawAnnotation(DrawingWandHandle wand, double x, double y, string text)
        {
            // Starts at zero so the finally block can tell whether a buffer was allocated; the
            // null-text path leaves it zero and nothing is freed.
            IntPtr text_ptr = IntPtr.Zero;

            try
            {

                if (text != null)
                {
                    // GetBytes produces the raw encoded bytes with no byte-order mark and no
                    // terminator. For example, "é" encodes to two bytes, so the byte count can
                    // exceed the character count.
                    var text_utf8_set = Encoding.GetEncoding("UTF-8").GetBytes(text);

                    // Room for the encoded bytes plus one terminating zero byte. For "héllo", 6
                    // bytes are encoded, so 7 are allocated.
                    var text_exp_length = text_utf8_set.Length + 1;

                    // AllocHGlobal does not clear the block, so the terminator has to be written
                    // explicitly two lines below.
                    text_ptr = Marshal.AllocHGlobal(text_exp_length);

                    // Copies every encoded byte (length minus one), which leaves only the final
                    // slot for the terminator.
                    Marshal.Copy(text_utf8_set, 0, text_ptr, text_exp_length - 1);
                    // Writes the zero terminator at the last index. In the "héllo" example that is
                    // offset 6, so native code reading up to the first zero sees exactly the
                    // encoded text.
                    Marshal.WriteByte(text_ptr, text_exp_length - 1, 0);
                }

                // The buffer stays owned by this method, and it is freed right after the call
                // returns or throws.
                DrawAnnotation_dll(wand, x, y, text_ptr);
            }
            finally
            {
                // Frees only a buffer this method allocated, including when the native call
                // throws.
                if (text_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(text_ptr);
                }
            }
        }

        /// <summary>
        /// Forwards the Bezier control points. The count is passed exactly as given and is never
        /// compared with coordinates.Length, so the caller must keep the two consistent.
        /// </summary>
        public static void DrawBezier(DrawingWandHandle wand, UInt32 number_coordinates, PointInfo[] coordinates)
        {

            // The array and IntPtr.Zero go to different _dll overloads, because a null array
            // cannot be passed through the array-typed signature as a zero pointer.
            if (coordinates != null)
            {
                DrawBezier_dll(wand, number_coordinates, coordinates);
            }
            else
            {
                // A null coordinate array reaches native code as a zero pointer, still paired with
                // the caller's count.
                DrawBezier_dll(wand, number_coordinates, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Attaches a comment to the drawing wand. The text is converted to ANSI, not UTF-8.
        /// </summary>
        public static void DrawComment(DrawingWandHandle wand, string comment)
        {
            IntPtr comment_ptr = IntPtr.Zero;

            try
            {

                if (comment != null)
                {
                    // StringToHGlobalAnsi allocates a new null-terminated copy in the system ANSI
                    // code page, and FreeHGlobal must release it.
                    comment_ptr = Marshal.StringToHGlobalAnsi(comment);
                }

                DrawComment_dll(wand, comment_ptr);
            }
            finally
            {
                // Releases the ANSI copy whether or not the native call succeeded; a null comment
                // allocated nothing, so nothing is freed.
                if (comment_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(comment_ptr);
                }
            }
        }

        /// <summary>
        /// Reads the wand's clip path as a managed string. The native result is copied first and
        /// then released, so the returned string stays valid on its own afterwards. A zero result
        /// pointer yields null.
        /// </summary>
        public static string DrawGetClipPath(DrawingWandHandle wand)
        {
            // Stays null when native code returns no string, which is how callers see "no value".
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                // The returned pointer refers to memory allocated on the native side, and this
                // method becomes responsible for releasing it.
                result_ptr = DrawGetClipPath_dll(wand);

                // Guards both the copy and, in the finally block, the release, since a zero
                // pointer has nothing to read or free.
                if (result_ptr != IntPtr.Zero)
                {
                    // Copies bytes up to the first zero and interprets them in the ANSI code page.
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                // Runs even if the string conversion throws, so the native memory is not leaked.
                if (result_ptr != IntPtr.Zero)
                {
                    // Native memory goes back through MagickRelinquishMemory rather than
                    // FreeHGlobal, because AllocHGlobal did not produce it.
                    MagickRelinquishMemory(result_ptr);
                }
            }

            // The managed copy is independent of the released native buffer.
            return result;
        }

        /// <summary>
        /// Fetches the wand's pending exception text. Native code writes the severity through the
        /// ref parameter, while the text follows the copy-then-release pattern. A zero pointer
        /// returns null, and severity keeps whatever the native call stored.
        /// </summary>
        public static string DrawGetException(DrawingWandHandle wand, ref ExceptionType severity)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                // Severity is passed by reference, so the caller's variable is updated in place.
                result_ptr = DrawGetException_dll(wand, ref severity);

                if (result_ptr != IntPtr.Zero)
                {
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the current font as a managed copy of the native string, released after copying;
        /// null when none is returned.
        /// </summary>
        public static string DrawGetFont(DrawingWandHandle wand)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                result_ptr = DrawGetFont_dll(wand);

                if (result_ptr != IntPtr.Zero)
                {
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Same copy-then-release handling for the font family; a zero pointer gives null.
        /// </summary>
        public static string DrawGetFontFamily(DrawingWandHandle wand)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                result_ptr = DrawGetFontFamily_dll(wand);

                if (result_ptr != IntPtr.Zero)
                {
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the stroke dash pattern. Native code reports the element count through
        /// number_elements and returns a buffer of doubles, which is copied into a new managed
        /// array and then released.
        /// </summary>
        public static double[] DrawGetStrokeDashArray(DrawingWandHandle wand, ref UInt32 number_elements)
        {
            double[] result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                // The count must be read after this call, because native code sets it here.
                result_ptr = DrawGetStrokeDashArray_dll(wand, ref number_elements);

                // A zero pointer returns null even if number_elements was set. A non-zero pointer
                // with a count of 0 produces an empty array, and the buffer is still released.
                if (result_ptr != IntPtr.Zero)
                {
                    // The count from native code sizes the managed array. For example, 4 elements
                    // give new double[4] and a copy of 32 bytes.
                    var length = (Int32)number_elements;
                    // A fresh array is allocated on each call, so callers may keep or modify it.
                    result = new double[length];
                    // Marshal.Copy reads exactly length doubles starting at the native pointer;
                    // the buffer must hold at least that many.
                    Marshal.Copy(result_ptr, result, 0, length);

                }
            }
            finally
            {
                // Releases the native dash buffer after the copy, or after a failed copy.
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the text encoding name as a managed copy, with the native string released
        /// afterwards; null if none.
        /// </summary>
        public static string DrawGetTextEncoding(DrawingWandHandle wand)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                result_ptr = DrawGetTextEncoding_dll(wand);

                if (result_ptr != IntPtr.Zero)
                {
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the wand's vector graphics serialization as one string. Large outputs are copied
        /// in full before the native buffer is released.
        /// </summary>
        public static string DrawGetVectorGraphics(DrawingWandHandle wand)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                result_ptr = DrawGetVectorGraphics_dll(wand);

                if (result_ptr != IntPtr.Zero)
                {
                    // The whole serialization is read as ANSI text up to the first zero byte.
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Same array-or-zero forwarding as DrawBezier; the count is passed through unchecked
        /// against the array.
        /// </summary>
        public static void DrawPolygon(DrawingWandHandle wand, UInt32 number_coordinates, PointInfo[] coordinates)
        {

            if (coordinates != null)
            {
                DrawPolygon_dll(wand, number_coordinates, coordinates);
            }
            else
            {
                DrawPolygon_dll(wand, number_coordinates, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Forwards polyline points like DrawPolygon, with null becoming IntPtr.Zero and the count
        /// passed as given.
        /// </summary>
        public static void DrawPolyline(DrawingWandHandle wand, UInt32 number_coordinates, PointInfo[] coordinates)
        {

            if (coordinates != null)
            {
                DrawPolyline_dll(wand, number_coordinates, coordinates);
            }
            else
            {
                DrawPolyline_dll(wand, number_coordinates, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Opens a clip-path definition named by clip_mask_id. The identifier travels as a
        /// temporary ANSI copy that exists only for the duration of the native call.
        /// </summary>
        public static void DrawPushClipPath(DrawingWandHandle wand, string clip_mask_id)
        {
            IntPtr clip_mask_id_ptr = IntPtr.Zero;

            try
            {

                if (clip_mask_id != null)
                {
                    clip_mask_id_ptr = Marshal.StringToHGlobalAnsi(clip_mask_id);
                }

                // A null identifier reaches native code as a zero pointer.
                DrawPushClipPath_dll(wand, clip_mask_id_ptr);
            }
            finally
            {
                if (clip_mask_id_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(clip_mask_id_ptr);
                }
            }
        }

        /// <summary>
        /// Starts a pattern definition with the given id and bounds. The native boolean result is
        /// returned unchanged, and the id's ANSI copy is freed afterwards.
        /// </summary>
        public static bool DrawPushPattern(DrawingWandHandle wand, string pattern_id, double x, double y, double width, double height)
        {
            // Returned only when the call completes; if it throws, the exception propagates after
            // the finally block.
            bool result = default(bool);


            IntPtr pattern_id_ptr = IntPtr.Zero;

            try
            {

                if (pattern_id != null)
                {
                    pattern_id_ptr = Marshal.StringToHGlobalAnsi(pattern_id);
                }

                // The four doubles are forwarded as given, with no range checks here.
                result = DrawPushPattern_dll(wand, pattern_id_ptr, x, y, width, height);
            }
            finally
            {
                if (pattern_id_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pattern_id_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the clip path by name and returns the native success flag; the temporary ANSI copy
        /// of the name is freed in every case.
        /// </summary>
        public static bool DrawSetClipPath(DrawingWandHandle wand, string clip_mask)
        {
            bool result = default(bool);


            IntPtr clip_mask_ptr = IntPtr.Zero;

            try
            {

                if (clip_mask != null)
                {
                    clip_mask_ptr = Marshal.StringToHGlobalAnsi(clip_mask);
                }

                result = DrawSetClipPath_dll(wand, clip_mask_ptr);
            }
            finally
            {
                if (clip_mask_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(clip_mask_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the fill pattern reference. The string is copied to ANSI only for the call, and the
        /// native boolean is returned as is.
        /// </summary>
        public static bool DrawSetFillPatternURL(DrawingWandHandle wand, string fill_url)
        {
            bool result = default(bool);


            IntPtr fill_url_ptr = IntPtr.Zero;

            try
            {

                if (fill_url != null)
                {
                    fill_url_ptr = Marshal.StringToHGlobalAnsi(fill_url);
                }

                result = DrawSetFillPatternURL_dll(wand, fill_url_ptr);
            }
            finally
            {
                if (fill_url_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(fill_url_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the font by name and returns the native result; a null name is sent as a zero
        /// pointer.
        /// </summary>
        public static bool DrawSetFont(DrawingWandHandle wand, string font_name)
        {
            bool result = default(bool);


            IntPtr font_name_ptr = IntPtr.Zero;

            try
            {

                if (font_name != null)
                {
                    font_name_ptr = Marshal.StringToHGlobalAnsi(font_name);
                }

                result = DrawSetFont_dll(wand, font_name_ptr);
            }
            finally
            {
                if (font_name_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(font_name_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the font family through a temporary ANSI copy and returns the native success flag.
        /// </summary>
        public static bool DrawSetFontFamily(DrawingWandHandle wand, string font_family)
        {
            bool result = default(bool);


            IntPtr font_family_ptr = IntPtr.Zero;

            try
            {

                if (font_family != null)
                {
                    font_family_ptr = Marshal.StringToHGlobalAnsi(font_family);
                }

                result = DrawSetFontFamily_dll(wand, font_family_ptr);
            }
            finally
            {
                if (font_family_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(font_family_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the dash pattern from dash_array, with number_elements passed as supplied. Nothing
        /// here checks that the count fits the array, so a count larger than dash_array.Length lets
        /// native code read past its end.
        /// </summary>
        public static bool DrawSetStrokeDashArray(DrawingWandHandle wand, UInt32 number_elements, double[] dash_array)
        {
            bool result = default(bool);


            // A null array is forwarded as IntPtr.Zero through the pointer overload instead of the
            // array-typed one.
            if (dash_array != null)
            {
                result = DrawSetStrokeDashArray_dll(wand, number_elements, dash_array);
            }
            else
            {
                result = DrawSetStrokeDashArray_dll(wand, number_elements, IntPtr.Zero);
            }

            return result;
        }

        /// <summary>
        /// Sets the stroke pattern reference through a temporary ANSI copy; the native boolean is
        /// returned unchanged.
        /// </summary>
        public static bool DrawSetStrokePatternURL(DrawingWandHandle wand, string stroke_url)
        {
            bool result = default(bool);


            IntPtr stroke_url_ptr = IntPtr.Zero;

            try
            {

                if (stroke_url != null)
                {
                    stroke_url_ptr = Marshal.StringToHGlobalAnsi(stroke_url);
                }

                result = DrawSetStrokePatternURL_dll(wand, stroke_url_ptr);
            }
            finally
            {
                if (stroke_url_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(stroke_url_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the text encoding name. This call returns nothing, so the only cleanup is freeing
        /// the ANSI copy.
        /// </summary>
        public static void DrawSetTextEncoding(DrawingWandHandle wand, string encoding)
        {
            IntPtr encoding_ptr = IntPtr.Zero;

            try
            {

                if (encoding != null)
                {
                    encoding_ptr = Marshal.StringToHGlobalAnsi(encoding);
                }

                DrawSetTextEncoding_dll(wand, encoding_ptr);
            }
            finally
            {
                if (encoding_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(encoding_ptr);
                }
            }
        }

        /// <summary>
        /// Replaces the wand's vector graphics from an xml string and returns the native success
        /// flag.
        /// </summary>
        public static bool DrawSetVectorGraphics(DrawingWandHandle wand, string xml)
        {
            bool result = default(bool);


            IntPtr xml_ptr = IntPtr.Zero;

            try
            {

                if (xml != null)
                {
                    // The entire xml text is copied into one unmanaged ANSI buffer, so memory use
                    // grows with the input length.
                    xml_ptr = Marshal.StringToHGlobalAnsi(xml);
                }

                result = DrawSetVectorGraphics_dll(wand, xml_ptr);
            }
            finally
            {
                if (xml_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(xml_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs a native iterator over three pixel views, calling back into managed code through
        /// the transfer delegate. Nothing unmanaged is allocated here, so there is no try/finally.
        /// context is passed through untouched for native code to give back to the callback.
        /// </summary>
        public static bool DuplexTransferPixelViewIterator(PixelViewHandle source, PixelViewHandle duplex, PixelViewHandle destination, DuplexTransferPixelViewMethod transfer, IntPtr context)
        {
            bool result = default(bool);


            // Stays zero when no delegate is supplied, and native code then receives a null
            // callback.
            IntPtr transfer_del_ptr = IntPtr.Zero;

            // Only a non-null delegate can be converted; GetFunctionPointerForDelegate throws on
            // null.
            if (transfer != null)
            {
                // The function pointer does not keep the delegate reachable by itself, which is
                // why the KeepAlive below is needed.
                transfer_del_ptr = Marshal.GetFunctionPointerForDelegate(transfer);
            }

            // Native code may invoke the callback many times before this call returns.
            result = DuplexTransferPixelViewIterator_dll(source, duplex, destination, transfer_del_ptr, context);
            // Keeps the delegate reachable until after the native call returns. Without it the
            // garbage collector could collect the delegate mid-iteration, and the function pointer
            // would then point at a collected thunk.
            GC.KeepAlive(transfer);


            return result;
        }

        /// <summary>
        /// Returns the pixel view's exception text and fills severity by reference. The string is
        /// copied and the native memory released, and a zero pointer yields null.
        /// </summary>
        public static string GetPixelViewException(PixelViewHandle pixel_view, ref ExceptionType severity)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                result_ptr = GetPixelViewException_dll(pixel_view, ref severity);

                if (result_ptr != IntPtr.Zero)
                {
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Same callback handling as DuplexTransferPixelViewIterator, but over a single source
        /// view, with context passed straight through to the callback.
        /// </summary>
        public static bool GetPixelViewIterator(PixelViewHandle source, GetPixelViewMethod get, IntPtr context)
        {
            bool result = default(bool);


            IntPtr get_del_ptr = IntPtr.Zero;

            if (get != null)
            {
                get_del_ptr = Marshal.GetFunctionPointerForDelegate(get);
            }

            result = GetPixelViewIterator_dll(source, get_del_ptr, context);
            // Keeps the get delegate alive for the whole native iteration, since only the raw
            // function pointer crossed into native code.
            GC.KeepAlive(get);


            return result;
        }

        /// <summary>
        /// Forwards a server name as a temporary ANSI string and returns the native result; null
        /// sends a zero pointer.
        /// </summary>
        public static bool MagickAnimateImages(MagickWandHandle wand, string server_name)
        {
            bool result = default(bool);


            IntPtr server_name_ptr = IntPtr.Zero;

            try
            {

                if (server_name != null)
                {
                    server_name_ptr = Marshal.StringToHGlobalAnsi(server_name);
                }

                result = MagickAnimateImages_dll(wand, server_name_ptr);
            }
            finally
            {
                if (server_name_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(server_name_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Annotates the image with text at (x, y) and angle, using drawing_wand for the drawing
        /// settings. The text gets the same hand-built UTF-8 buffer as DrawAnnotation, and the
        /// buffer is freed after the call.
        /// </summary>
        public static bool MagickAnnotateImage(MagickWandHandle wand, DrawingWandHandle drawing_wand, double x, double y, double angle, string text)
        {
            bool result = default(bool);


            IntPtr text_ptr = IntPtr.Zero;

            try
            {

                if (text != null)
                {
                    // UTF-8 bytes without a terminator; the extra byte is added below.
                    var text_utf8_set = Encoding.GetEncoding("UTF-8").GetBytes(text);

                    // One byte longer than the encoding; a 3-byte text allocates 4 bytes.
                    var text_exp_length = text_utf8_set.Length + 1;

                    text_ptr = Marshal.AllocHGlobal(text_exp_length);

                    Marshal.Copy(text_utf8_set, 0, text_ptr, text_exp_length - 1);
                    // The explicit zero byte is needed because AllocHGlobal leaves the block
                    // uninitialized.
                    Marshal.WriteByte(text_ptr, text_exp_length - 1, 0);
                }

                result = MagickAnnotateImage_dll(wand, drawing_wand, x, y, angle, text_ptr);
            }
            finally
            {
                if (text_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(text_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Passes pathname as an ANSI copy along with the inside flag and returns the native
        /// result.
        /// </summary>
        public static bool MagickClipImagePath(MagickWandHandle wand, string pathname, bool inside)
        {
            bool result = default(bool);


            IntPtr pathname_ptr = IntPtr.Zero;

            try
            {

                if (pathname != null)
                {
                    pathname_ptr = Marshal.StringToHGlobalAnsi(pathname);
                }

                result = MagickClipImagePath_dll(wand, pathname_ptr, inside);
            }
            finally
            {
                if (pathname_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pathname_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Same handling as MagickClipImagePath: a temporary ANSI pathname, inside forwarded
        /// unchanged, and the native boolean returned.
        /// </summary>
        public static bool MagickClipPathImage(MagickWandHandle wand, string pathname, bool inside)
        {
            bool result = default(bool);


            IntPtr pathname_ptr = IntPtr.Zero;

            try
            {

                if (pathname != null)
                {
                    pathname_ptr = Marshal.StringToHGlobalAnsi(pathname);
                }

                result = MagickClipPathImage_dll(wand, pathname_ptr, inside);
            }
            finally
            {
                if (pathname_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pathname_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// The whole collection text is copied into a single ANSI buffer for the call and freed
        /// afterwards.
        /// </summary>
        public static bool MagickColorDecisionListImage(MagickWandHandle wand, string color_correction_collection)
        {
            bool result = default(bool);


            IntPtr color_correction_collection_ptr = IntPtr.Zero;

            try
            {

                if (color_correction_collection != null)
                {
                    color_correction_collection_ptr = Marshal.StringToHGlobalAnsi(color_correction_collection);
                }

                result = MagickColorDecisionListImage_dll(wand, color_correction_collection_ptr);
            }
            finally
            {
                if (color_correction_collection_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(color_correction_collection_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Attaches a comment string to the image through a temporary ANSI copy.
        /// </summary>
        public static bool MagickCommentImage(MagickWandHandle wand, string comment)
        {
            bool result = default(bool);


            IntPtr comment_ptr = IntPtr.Zero;

            try
            {

                if (comment != null)
                {
                    comment_ptr = Marshal.StringToHGlobalAnsi(comment);
                }

                result = MagickCommentImage_dll(wand, comment_ptr);
            }
            finally
            {
                if (comment_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(comment_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds an image from a columns-by-rows pixel array described by map and storage. This
        /// overload takes bytes; the others differ only in element type, and all six share this
        /// shape. The storage value is passed separately and is not checked against the array's
        /// element type here.
        /// </summary>
        public static bool MagickConstituteImage(MagickWandHandle wand, uint columns, uint rows, string map, StorageType storage, byte[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                // A non-null array goes through the typed overload, and null goes through the
                // IntPtr overload as a zero pointer.
                if (pixels != null)
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    // A null pixel array still sends the map and dimensions, with a zero data
                    // pointer.
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                // The map copy is freed even when the native call throws.
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// ushort overload of the constitute wrapper; each element is 2 bytes, so 2x2 RGB needs 12
        /// values, or 24 bytes.
        /// </summary>
        public static bool MagickConstituteImage(MagickWandHandle wand, uint columns, uint rows, string map, StorageType storage, ushort[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// uint overload; it marshals the same way as the other element types, with only the array
        /// type changed.
        /// </summary>
        public static bool MagickConstituteImage(MagickWandHandle wand, uint columns, uint rows, string map, StorageType storage, uint[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// ulong overload of the same wrapper.
        /// </summary>
        public static bool MagickConstituteImage(MagickWandHandle wand, uint columns, uint rows, string map, StorageType storage, ulong[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// float overload of the same wrapper.
        /// </summary>
        public static bool MagickConstituteImage(MagickWandHandle wand, uint columns, uint rows, string map, StorageType storage, float[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// double overload of the same wrapper; null pixels become IntPtr.Zero as in the others.
        /// </summary>
        public static bool MagickConstituteImage(MagickWandHandle wand, uint columns, uint rows, string map, StorageType storage, double[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickConstituteImage_dll(wand, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Convolves the image with kernel, passing order as given. The kernel's length is not
        /// compared with order here, and a null kernel is sent as a zero pointer.
        /// </summary>
        public static bool MagickConvolveImage(MagickWandHandle wand, UInt32 order, double[] kernel)
        {
            bool result = default(bool);


            // Picks the array overload or the zero-pointer overload, depending on whether the
            // kernel is null.
            if (kernel != null)
            {
                result = MagickConvolveImage_dll(wand, order, kernel);
            }
            else
            {
                result = MagickConvolveImage_dll(wand, order, IntPtr.Zero);
            }

            return result;
        }

        /// <summary>
        /// Channel-restricted form of MagickConvolveImage, with the same null handling for the
        /// kernel.
        /// </summary>
        public static bool MagickConvolveImageChannel(MagickWandHandle wand, ChannelType channel, uint order, double[] kernel)
        {
            bool result = default(bool);


            if (kernel != null)
            {
                result = MagickConvolveImageChannel_dll(wand, channel, order, kernel);
            }
            else
            {
                result = MagickConvolveImageChannel_dll(wand, channel, order, IntPtr.Zero);
            }

            return result;
        }

        /// <summary>
        /// Passes the passphrase as a temporary ANSI copy and frees that copy with FreeHGlobal
        /// after the call.
        /// </summary>
        public static bool MagickDecipherImage(MagickWandHandle wand, string passphrase)
        {
            bool result = default(bool);


            IntPtr passphrase_ptr = IntPtr.Zero;

            try
            {

                if (passphrase != null)
                {
                    passphrase_ptr = Marshal.StringToHGlobalAnsi(passphrase);
                }

                result = MagickDecipherImage_dll(wand, passphrase_ptr);
            }
            finally
            {
                if (passphrase_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(passphrase_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the named artifact; the name exists in unmanaged memory only for the call.
        /// </summary>
        public static bool MagickDeleteImageArtifact(MagickWandHandle wand, string artifact)
        {
            bool result = default(bool);


            IntPtr artifact_ptr = IntPtr.Zero;

            try
            {

                if (artifact != null)
                {
                    artifact_ptr = Marshal.StringToHGlobalAnsi(artifact);
                }

                result = MagickDeleteImageArtifact_dll(wand, artifact_ptr);
            }
            finally
            {
                if (artifact_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(artifact_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the named property through a temporary ANSI copy and returns the native flag.
        /// </summary>
        public static bool MagickDeleteImageProperty(MagickWandHandle wand, string property)
        {
            bool result = default(bool);


            IntPtr property_ptr = IntPtr.Zero;

            try
            {

                if (property != null)
                {
                    property_ptr = Marshal.StringToHGlobalAnsi(property);
                }

                result = MagickDeleteImageProperty_dll(wand, property_ptr);
            }
            finally
            {
                if (property_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(property_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the named option; a null name is sent as a zero pointer.
        /// </summary>
        public static bool MagickDeleteOption(MagickWandHandle wand, string option)
        {
            bool result = default(bool);


            IntPtr option_ptr = IntPtr.Zero;

            try
            {

                if (option != null)
                {
                    option_ptr = Marshal.StringToHGlobalAnsi(option);
                }

                result = MagickDeleteOption_dll(wand, option_ptr);
            }
            finally
            {
                if (option_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(option_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the image description as a managed copy, with the native buffer released through
        /// MagickRelinquishMemory; null when none is returned.
        /// </summary>
        public static string MagickDescribeImage(MagickWandHandle wand)
        {
            string result = null;

            IntPtr result_ptr = IntPtr.Zero;

            try
            {
                result_ptr = MagickDescribeImage_dll(wand);

                if (result_ptr != IntPtr.Zero)
                {
                    result = Marshal.PtrToStringAnsi(result_ptr);
                }
            }
            finally
            {
                if (result_ptr != IntPtr.Zero)
                {
                    MagickRelinquishMemory(result_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Forwards an optional server name as ANSI; null is sent as a zero pointer.
        /// </summary>
        public static bool MagickDisplayImage(MagickWandHandle wand, string server_name)
        {
            bool result = default(bool);


            IntPtr server_name_ptr = IntPtr.Zero;

            try
            {

                if (server_name != null)
                {
                    server_name_ptr = Marshal.StringToHGlobalAnsi(server_name);
                }

                result = MagickDisplayImage_dll(wand, server_name_ptr);
            }
            finally
            {
                if (server_name_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(server_name_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Same as MagickDisplayImage but calls the native images variant.
        /// </summary>
        public static bool MagickDisplayImages(MagickWandHandle wand, string server_name)
        {
            bool result = default(bool);


            IntPtr server_name_ptr = IntPtr.Zero;

            try
            {

                if (server_name != null)
                {
                    server_name_ptr = Marshal.StringToHGlobalAnsi(server_name);
                }

                result = MagickDisplayImages_dll(wand, server_name_ptr);
            }
            finally
            {
                if (server_name_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(server_name_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Distorts the image using arguments, with number_arguments passed as given and bestfit
        /// forwarded unchanged. A null array becomes IntPtr.Zero.
        /// </summary>
        public static bool MagickDistortImage(MagickWandHandle wand, DistortImageMethod method, UInt32 number_arguments, double[] arguments, bool bestfit)
        {
            bool result = default(bool);


            if (arguments != null)
            {
                result = MagickDistortImage_dll(wand, method, number_arguments, arguments, bestfit);
            }
            else
            {
                result = MagickDistortImage_dll(wand, method, number_arguments, IntPtr.Zero, bestfit);
            }

            return result;
        }

        /// <summary>
        /// Counterpart of MagickDecipherImage, with the same temporary ANSI passphrase handling.
        /// </summary>
        public static bool MagickEncipherImage(MagickWandHandle wand, string passphrase)
        {
            bool result = default(bool);


            IntPtr passphrase_ptr = IntPtr.Zero;

            try
            {

                if (passphrase != null)
                {
                    passphrase_ptr = Marshal.StringToHGlobalAnsi(passphrase);
                }

                result = MagickEncipherImage_dll(wand, passphrase_ptr);
            }
            finally
            {
                if (passphrase_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(passphrase_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Exports a columns-by-rows region starting at (x, y) into the caller's byte array, in the
        /// channel order named by map. The array must already be large enough; for example, 2x2
        /// with map "RGB" needs 12 elements. The other five overloads differ only in element type.
        /// </summary>
        public static bool MagickExportImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, byte[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                // A null buffer goes out as IntPtr.Zero, leaving the result to native code.
                if (pixels != null)
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// ushort export overload; native code writes into the caller's array.
        /// </summary>
        public static bool MagickExportImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, ushort[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// uint export overload, marshalled the same way.
        /// </summary>
        public static bool MagickExportImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, uint[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// ulong export overload.
        /// </summary>
        public static bool MagickExportImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, ulong[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// float export overload.
        /// </summary>
        public static bool MagickExportImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, float[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// double export overload; the map copy is freed in the finally block as in the others.
        /// </summary>
        public static bool MagickExportImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, double[] pixels)
        {
            bool result = default(bool);


            IntPtr map_ptr = IntPtr.Zero;

            try
            {

                if (map != null)
                {
                    map_ptr = Marshal.StringToHGlobalAnsi(map);
                }

                if (pixels != null)
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, pixels);
                }
                else
                {
                    result = MagickExportImagePixels_dll(wand, x, y, columns, rows, map_ptr, storage, IntPtr.Zero);
                }
            }
            finally
            {
                if (map_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(map_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Applies function with arguments, where the count is given separately and passed through.
        /// A null array is sent as a zero pointer.
        /// </summary>
        public static bool MagickFunctionImage(MagickWandHandle wand, MagickFunction function, UInt32 number_arguments, double[] arguments)
        {
            bool result = default(bool);


            if (arguments != null)
            {
                result = MagickFunctionImage_dll(wand, function, number_arguments, arguments);
            }
            else
            {
                result = MagickFunctionImage_dll(wand, function, number_arguments, IntPtr.Zero);
            }

            return result;
        }

        /// <summary>
        /// Channel-restricted form of MagickFunctionImage, with the same array-or-zero forwarding.
        /// </summary>
        public static bool MagickFunctionImageChannel(MagickWandHandle wand, ChannelType channel, MagickFunction function, uint number_arguments, double[] arguments)
        {
            bool result = default(bool);


            if (arguments != null)
            {
                result = MagickFunctionImageChannel_dll(wand, channel, function, number_arguments, arguments);
            }
            else
            {
                result = MagickFunctionImageChannel_dll(wand, channel, function, number_arguments, IntPtr.Zero);
            }

            return result;
        }

        /// <summary>
        /// Evaluates expression and returns the handle produced by the native call. Only the
        /// temporary ANSI expression copy is freed here; the returned handle is not released by
        /// this method.
        /// </summary>
        public static MagickWandHandle MagickFxImage(MagickWandHandle wand, string expression)
        {
            MagickWandHandle result = default(MagickWandHandle);


            IntPtr expression_ptr = IntPtr.Zero;

            try
            {

                if (expression != null)
                {
                    expression_ptr = Marshal.StringToHGlobalAnsi(expression);
                }

                // The handle is taken exactly as returned, and this method performs no null or
                // validity check on it.
                result = MagickFxImage_dll(wand, expression_ptr);
            }
            finally
            {
                if (expression_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(expression_ptr);
                }
            }

            return result;
        }

        /// <summary>
        /// Channel-restricted form of MagickFxImage, returning the native handle directly after
        /// freeing the expression copy.
        /// </summary>
        public static MagickWandHandle MagickFxImageChannel(MagickWandHandle wand, ChannelType channel, string expression)
        {
            MagickWandHandle result = default(MagickWandHandle);


            IntPtr expression_ptr = IntPtr.Zero;

            try
            {

                if (expression != null)
                {
                    expression_ptr = Marshal.StringToHGlobalAnsi(expression);
                }

                result = MagickFxImageChannel_dll(wand, channel, expression_ptr);
            }
            finally
            {
                if (expression_ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(expression_ptr);
                }
            }

            return result;
        }
    }
}
