/*
 * 各ラッパーが呼び出す MagickWand C API のインポート宣言。ハンドルは IntPtr で渡し、C の
 * size_t / ssize_t は 64 ビットで宣言する。ラッパーが 32 ビットの ref uint を size_t * に渡す
 * 関数は、64 ビットの一時変数で受けてから書き戻す中継メソッドを通す。ulong[] の画素配列は、
 * 32 ビットの LongPixel の標本に写し替える中継メソッドを通す。
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    public partial class Wand
    {
        /// <summary>
        /// Every import here uses Cdecl, the C library's default convention; a mismatch would
        /// unbalance the stack on 32-bit calls. This one releases memory the library allocated,
        /// such as text or arrays returned as IntPtr by the calls below, once the caller has read
        /// them.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRelinquishMemory", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr MagickRelinquishMemory(IntPtr memory);

        /// <summary>
        /// The new wand comes back wrapped in MagickWandHandle, while the private imports below
        /// take wands as plain IntPtr, so a handle has to be turned into its pointer before those
        /// calls.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "NewMagickWand", CallingConvention = CallingConvention.Cdecl)]
        public static extern MagickWandHandle NewMagickWand();

        /// <summary>
        /// Like NewMagickWand, the drawing wand arrives already wrapped in its own handle type.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "NewDrawingWand", CallingConvention = CallingConvention.Cdecl)]
        public static extern DrawingWandHandle NewDrawingWand();

        /// <summary>
        /// Takes the image wand as a handle and returns a separate pixel view handle, which has its
        /// own lifetime to manage.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "NewPixelView", CallingConvention = CallingConvention.Cdecl)]
        public static extern PixelViewHandle NewPixelView(MagickWandHandle wand);

        /// <summary>
        /// EntryPoint lets the C# name carry a _dll suffix while binding to the C export; text goes
        /// in as IntPtr, so nothing here allocates, converts or frees the string.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawAnnotation", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawAnnotation_dll(IntPtr wand, double x, double y, IntPtr text);

        /// <summary>
        /// The array overload passes the PointInfo elements in place; number_coordinates must equal
        /// their count, e.g. four control points pass 4, and is UInt64 to fill a 64-bit size_t.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawBezier", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawBezier_dll(IntPtr wand, UInt64 number_coordinates, PointInfo[] coordinates);

        /// <summary>
        /// Same export, taking coordinates already in native memory; the count rule is the same.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawBezier", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawBezier_dll(IntPtr wand, UInt64 number_coordinates, IntPtr coordinates);

        /// <summary>
        /// The comment text is a native string pointer, as with every text argument here.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawComment", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawComment_dll(IntPtr wand, IntPtr comment);

        /// <summary>
        /// Returns IntPtr rather than string because a string return would make the marshaller free
        /// the pointer with CoTaskMemFree, which is not how this library releases its memory.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetClipPath", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetClipPath_dll(IntPtr wand);

        /// <summary>
        /// severity is passed by reference so the native side writes the exception's type into the
        /// caller's variable, alongside the returned description pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetException_dll(IntPtr wand, ref ExceptionType severity);

        /// <summary>
        /// The font name comes back as a raw pointer, like the clip path above.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetFont", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetFont_dll(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetFontFamily", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetFontFamily_dll(IntPtr wand);

        /// <summary>
        /// number_elements receives how many doubles the returned array holds; a 32-bit overload
        /// below routes into this one.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetStrokeDashArray", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetStrokeDashArray_dll(IntPtr wand, ref UInt64 number_elements);

        /// <summary>
        /// The text encoding name comes back as a raw pointer as well.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetTextEncoding", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetTextEncoding_dll(IntPtr wand);

        /// <summary>
        /// The drawing's vector graphics text comes back the same way.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetVectorGraphics", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetVectorGraphics_dll(IntPtr wand);

        /// <summary>
        /// Polygon follows the Bezier pair: a PointInfo[] overload and an IntPtr overload bound to
        /// the same export.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawPolygon", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawPolygon_dll(IntPtr wand, UInt64 number_coordinates, PointInfo[] coordinates);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawPolygon", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawPolygon_dll(IntPtr wand, UInt64 number_coordinates, IntPtr coordinates);

        /// <summary>
        /// Polyline repeats that pair; a closed triangle as a polygon needs 3 points, while the
        /// same outline as a polyline needs 4 to return to the start.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawPolyline", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawPolyline_dll(IntPtr wand, UInt64 number_coordinates, PointInfo[] coordinates);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawPolyline", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawPolyline_dll(IntPtr wand, UInt64 number_coordinates, IntPtr coordinates);

        /// <summary>
        /// The clip path id is a native string pointer naming the path being defined.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawPushClipPath", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawPushClipPath_dll(IntPtr wand, IntPtr clip_mask_id);

        /// <summary>
        /// Pattern origin and size are doubles; the bool result marshals as a 4-byte Win32 BOOL,
        /// matching the library's int-sized boolean.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawPushPattern", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawPushPattern_dll(IntPtr wand, IntPtr pattern_id, double x, double y, double width, double height);

        /// <summary>
        /// clip_mask names a clip path by its id; the result comes back as bool.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetClipPath", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetClipPath_dll(IntPtr wand, IntPtr clip_mask);

        /// <summary>
        /// Fill and stroke pattern URLs are native string pointers too.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetFillPatternURL", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetFillPatternURL_dll(IntPtr wand, IntPtr fill_url);

        /// <summary>
        /// Font name and family setters return the library's boolean as bool.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetFont", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetFont_dll(IntPtr wand, IntPtr font_name);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetFontFamily", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetFontFamily_dll(IntPtr wand, IntPtr font_family);

        /// <summary>
        /// number_elements is the dash_array length, e.g. {5, 3} passes 2.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetStrokeDashArray", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetStrokeDashArray_dll(IntPtr wand, UInt64 number_elements, double[] dash_array);

        /// <summary>
        /// Same export for a dash array already in native memory.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetStrokeDashArray", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetStrokeDashArray_dll(IntPtr wand, UInt64 number_elements, IntPtr dash_array);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetStrokePatternURL", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetStrokePatternURL_dll(IntPtr wand, IntPtr stroke_url);

        /// <summary>
        /// Encoding name as a native string pointer; this setter returns nothing.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetTextEncoding", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawSetTextEncoding_dll(IntPtr wand, IntPtr encoding);

        /// <summary>
        /// The vector graphics text to load, as a native string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawSetVectorGraphics", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DrawSetVectorGraphics_dll(IntPtr wand, IntPtr xml);

        /// <summary>
        /// transfer is a raw function pointer matching DuplexTransferPixelViewMethod; a delegate
        /// converted into it must stay referenced until this call returns, or the garbage collector
        /// may reclaim it mid-iteration. context is handed to each callback.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DuplexTransferPixelViewIterator", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DuplexTransferPixelViewIterator_dll(IntPtr source, IntPtr duplex, IntPtr destination, IntPtr transfer, IntPtr context);

        /// <summary>
        /// The severity-by-reference pattern again, for a pixel view.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "GetPixelViewException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetPixelViewException_dll(IntPtr pixel_view, ref ExceptionType severity);

        /// <summary>
        /// get matches GetPixelViewMethod and follows the same lifetime rule as transfer above.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "GetPixelViewIterator", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetPixelViewIterator_dll(IntPtr source, IntPtr get, IntPtr context);

        /// <summary>
        /// server_name is a native string pointer for the display to use.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickAnimateImages", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickAnimateImages_dll(IntPtr wand, IntPtr server_name);

        /// <summary>
        /// Draws text with the drawing wand's settings at x, y, turned by angle degrees.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickAnnotateImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickAnnotateImage_dll(IntPtr wand, IntPtr drawing_wand, double x, double y, double angle, IntPtr text);

        /// <summary>
        /// MagickClipImagePath and MagickClipPathImage are separate exports imported under their
        /// own names; inside marshals as a 4-byte BOOL.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickClipImagePath", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickClipImagePath_dll(IntPtr wand, IntPtr pathname, bool inside);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickClipPathImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickClipPathImage_dll(IntPtr wand, IntPtr pathname, bool inside);

        /// <summary>
        /// The color correction collection is passed as a native string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickColorDecisionListImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickColorDecisionListImage_dll(IntPtr wand, IntPtr color_correction_collection);

        /// <summary>
        /// Comment text attached to the image, as a native string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickCommentImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickCommentImage_dll(IntPtr wand, IntPtr comment);

        /// <summary>
        /// These overloads share one export and differ only in the pixel array type; storage must
        /// describe that type, e.g. byte[] with CharPixel, and the array holds columns × rows × map
        /// length elements: 2 × 3 with "RGBA" is 24.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConstituteImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        /// <summary>
        /// ushort[] pairs with ShortPixel, values 0 to 65535.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConstituteImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        /// <summary>
        /// uint[] pairs with the 32-bit IntegerPixel or LongPixel storage.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConstituteImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        /// <summary>
        /// float[] pairs with FloatPixel, where samples are scaled to 0.0 to 1.0.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConstituteImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        /// <summary>
        /// double[] pairs with DoublePixel on the same 0.0 to 1.0 scale.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConstituteImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        /// <summary>
        /// For a buffer already in native memory; ulong[] arrays go through the 32-bit shim at the
        /// end of the class.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConstituteImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        /// <summary>
        /// order is the kernel's side length, so kernel holds order × order values: order 3 needs 9
        /// doubles.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConvolveImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConvolveImage_dll(IntPtr wand, UInt64 order, double[] kernel);

        /// <summary>
        /// Same rule for a native kernel buffer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConvolveImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConvolveImage_dll(IntPtr wand, UInt64 order, IntPtr kernel);

        /// <summary>
        /// The channel version takes ChannelType flags, e.g. RedChannel | BlueChannel is 5, to pick
        /// the channels convolved.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConvolveImageChannel", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConvolveImageChannel_dll(IntPtr wand, ChannelType channel, UInt64 order, double[] kernel);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickConvolveImageChannel", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickConvolveImageChannel_dll(IntPtr wand, ChannelType channel, UInt64 order, IntPtr kernel);

        /// <summary>
        /// The passphrase is a native string pointer; MagickEncipherImage below takes the same
        /// form.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDecipherImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDecipherImage_dll(IntPtr wand, IntPtr passphrase);

        /// <summary>
        /// Artifact, property and option deletions each take the name as a native string pointer
        /// and return the library's boolean.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDeleteImageArtifact", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDeleteImageArtifact_dll(IntPtr wand, IntPtr artifact);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDeleteImageProperty", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDeleteImageProperty_dll(IntPtr wand, IntPtr property);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDeleteOption", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDeleteOption_dll(IntPtr wand, IntPtr option);

        /// <summary>
        /// The description text comes back as a raw pointer for the same reason as every text
        /// return here.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDescribeImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickDescribeImage_dll(IntPtr wand);

        /// <summary>
        /// Display calls take the display name as a native string pointer, for the current image or
        /// the whole list.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDisplayImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDisplayImage_dll(IntPtr wand, IntPtr server_name);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDisplayImages", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDisplayImages_dll(IntPtr wand, IntPtr server_name);

        /// <summary>
        /// number_arguments gives the arguments length, e.g. a 6-element array passes 6; bestfit
        /// marshals as a 4-byte BOOL.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDistortImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDistortImage_dll(IntPtr wand, DistortImageMethod method, UInt64 number_arguments, double[] arguments, bool bestfit);

        /// <summary>
        /// Same export for arguments already in native memory.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickDistortImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickDistortImage_dll(IntPtr wand, DistortImageMethod method, UInt64 number_arguments, IntPtr arguments, bool bestfit);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickEncipherImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickEncipherImage_dll(IntPtr wand, IntPtr passphrase);

        /// <summary>
        /// x and y are Int64 to match the signed ssize_t; the array must hold columns × rows × map
        /// length samples, e.g. a 10 × 1 strip with "RGB" needs 30 bytes here.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        /// <summary>
        /// As ushort samples: a 100 × 100 "RGB" region needs 30000 elements, 60000 bytes.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        /// <summary>
        /// As 32-bit uint samples; the ulong[] variant below copies through one of these.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        /// <summary>
        /// The pointer form writes into native memory the caller sized by the same rule.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        /// <summary>
        /// number_arguments is the argument count, e.g. a polynomial a·x² + b·x + c passes 3
        /// coefficients.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickFunctionImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickFunctionImage_dll(IntPtr wand, MagickFunction function, UInt64 number_arguments, double[] arguments);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickFunctionImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickFunctionImage_dll(IntPtr wand, MagickFunction function, UInt64 number_arguments, IntPtr arguments);

        /// <summary>
        /// The same with a ChannelType mask choosing the channels.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickFunctionImageChannel", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickFunctionImageChannel_dll(IntPtr wand, ChannelType channel, MagickFunction function, UInt64 number_arguments, double[] arguments);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickFunctionImageChannel", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickFunctionImageChannel_dll(IntPtr wand, ChannelType channel, MagickFunction function, UInt64 number_arguments, IntPtr arguments);

        /// <summary>
        /// Returns a separate wand holding the result, so the caller ends up with two wands to
        /// destroy.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickFxImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern MagickWandHandle MagickFxImage_dll(IntPtr wand, IntPtr expression);

        /// <summary>
        /// The channel variant returns a new wand the same way.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickFxImageChannel", CallingConvention = CallingConvention.Cdecl)]
        private static extern MagickWandHandle MagickFxImageChannel_dll(IntPtr wand, ChannelType channel, IntPtr expression);

        /// <summary>
        /// Imported as MagickGetAuthenticPixels but bound to the MagickExportImagePixels export, so
        /// these overloads copy the region out into the array exactly as the export overloads do.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        /// <summary>
        /// Pointer form of that aliased export.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickExportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetCopyright", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetCopyright_dll();

        /// <summary>
        /// Returns the wand's exception description and writes its type through severity.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetException_dll(IntPtr wand, ref ExceptionType severity);

        /// <summary>
        /// Filename, font and format getters return text pointers for the wand.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetFilename", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetFilename_dll(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetFont", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetFont_dll(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetFormat", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetFormat_dll(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetHomeURL", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetHomeURL_dll();

        /// <summary>
        /// The artifact name goes in and its value comes back, both as native string pointers.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageArtifact", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageArtifact_dll(IntPtr wand, IntPtr artifact);

        /// <summary>
        /// Returns an array of text pointers; number_artifacts receives the count, e.g. 3 artifacts
        /// give 3 entries to read.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageArtifacts", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageArtifacts_dll(IntPtr wand, IntPtr pattern, ref UInt64 number_artifacts);

        /// <summary>
        /// The attribute name goes in as a native string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageAttribute", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageAttribute_dll(IntPtr wand, IntPtr property);

        /// <summary>
        /// length receives the blob size in bytes, and the returned pointer addresses that many
        /// bytes.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageBlob", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageBlob_dll(IntPtr wand, ref UInt64 length);

        /// <summary>
        /// reference is another wand's raw pointer; metric picks the comparison, e.g.
        /// RootMeanSquaredErrorMetric, value 7.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageChannelDistortions", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageChannelDistortions_dll(IntPtr wand, IntPtr reference, MetricType metric);

        /// <summary>
        /// Returns a pointer to records laid out like the ChannelStatistics struct, with its 64-bit
        /// depth first.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageChannelStatistics", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageChannelStatistics_dll(IntPtr wand);

        /// <summary>
        /// Image-level filename and format, distinct from the wand-level getters above.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageFilename", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageFilename_dll(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageFormat", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageFormat_dll(IntPtr wand);

        /// <summary>
        /// Same pixel-array pattern under the MagickGetImagePixels export.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        /// <summary>
        /// length receives the profile's byte count, e.g. a 3144-byte profile gives 3144.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageProfile", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageProfile_dll(IntPtr wand, IntPtr name, ref UInt64 length);

        /// <summary>
        /// Profile, property and option listings all return a text pointer array, with the count
        /// written through the ref argument.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageProfiles", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageProfiles_dll(IntPtr wand, IntPtr pattern, ref UInt64 number_profiles);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageProperties", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageProperties_dll(IntPtr wand, IntPtr pattern, ref UInt64 number_properties);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageProperty", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageProperty_dll(IntPtr wand, IntPtr property);

        /// <summary>
        /// Like MagickGetImageBlob but encodes the whole image list, so a wand of layers yields one
        /// multi-image blob.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImagesBlob", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImagesBlob_dll(IntPtr wand, ref UInt64 length);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetImageSignature", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetImageSignature_dll(IntPtr wand);

        /// <summary>
        /// Looks up an option by key, as native string pointers.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetOption", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetOption_dll(IntPtr wand, IntPtr key);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetOptions", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetOptions_dll(IntPtr wand, IntPtr pattern, ref UInt64 number_options);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetPackageName", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetPackageName_dll();

        /// <summary>
        /// The depth arrives through the ref UInt64 and also as text through the returned pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetQuantumDepth", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetQuantumDepth_dll(ref UInt64 depth);

        /// <summary>
        /// The quantum range comes back the same two ways.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetQuantumRange", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetQuantumRange_dll(ref UInt64 range);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetReleaseDate", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetReleaseDate_dll();

        /// <summary>
        /// number_factors receives how many doubles the returned array holds.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetSamplingFactors", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetSamplingFactors_dll(IntPtr wand, ref UInt64 number_factors);

        /// <summary>
        /// version receives the numeric version, and the pointer the version text.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetVersion", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetVersion_dll(ref UInt64 version);

        /// <summary>
        /// The identify report comes back as a text pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickIdentifyImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickIdentifyImage_dll(IntPtr wand);

        /// <summary>
        /// Import overloads mirror export, writing the array into the image region instead of
        /// reading it; sizing is the same.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        /// <summary>
        /// Pointer form reading from native memory.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        /// <summary>
        /// The label is a native string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickLabelImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickLabelImage_dll(IntPtr wand, IntPtr label);

        /// <summary>
        /// Returns a new wand with the montage; the geometries and frame are native string pointers
        /// and mode a MontageMode value, e.g. FrameMode 1.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickMontageImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern MagickWandHandle MagickMontageImage_dll(IntPtr wand, IntPtr drawing_wand, IntPtr tile_geometry, IntPtr thumbnail_geometry, MontageMode mode, IntPtr frame);

        /// <summary>
        /// The threshold map name is a native string pointer; the channel variant adds a
        /// ChannelType mask.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickOrderedPosterizeImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickOrderedPosterizeImage_dll(IntPtr wand, IntPtr threshold_map);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickOrderedPosterizeImageChannel", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickOrderedPosterizeImageChannel_dll(IntPtr wand, ChannelType channel, IntPtr threshold_map);

        /// <summary>
        /// Ping reads attributes such as size without the pixel data; the filename is a native
        /// string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickPingImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickPingImage_dll(IntPtr wand, IntPtr filename);

        /// <summary>
        /// length is the blob size in bytes, e.g. a 2048-byte array passes 2048.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickPingImageBlob", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickPingImageBlob_dll(IntPtr wand, byte[] blob, UInt64 length);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickPingImageBlob", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickPingImageBlob_dll(IntPtr wand, IntPtr blob, UInt64 length);

        /// <summary>
        /// length is the profile byte count; the IntPtr overload takes bytes already in native
        /// memory.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickProfileImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickProfileImage_dll(IntPtr wand, IntPtr name, byte[] profile, UInt64 length);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickProfileImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickProfileImage_dll(IntPtr wand, IntPtr name, IntPtr profile, UInt64 length);

        /// <summary>
        /// The option name goes in and its value comes back as text pointers.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickQueryConfigureOption", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickQueryConfigureOption_dll(IntPtr option);

        /// <summary>
        /// pattern filters names, e.g. "*" for all, and the count arrives through the ref argument.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickQueryConfigureOptions", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickQueryConfigureOptions_dll(IntPtr pattern, ref UInt64 number_options);

        /// <summary>
        /// Returns a pointer to doubles holding the text's font metrics; the multiline variant
        /// measures text containing line breaks.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickQueryFontMetrics", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickQueryFontMetrics_dll(IntPtr wand, IntPtr drawing_wand, IntPtr text);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickQueryFonts", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickQueryFonts_dll(IntPtr pattern, ref UInt64 number_fonts);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickQueryFormats", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickQueryFormats_dll(IntPtr pattern, ref UInt64 number_formats);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickQueryMultilineFontMetrics", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickQueryMultilineFontMetrics_dll(IntPtr wand, IntPtr drawing_wand, IntPtr text);

        /// <summary>
        /// Imported as MagickQueueAuthenticPixels but bound to MagickImportImagePixels, so these
        /// overloads write the array into the image like the import overloads.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickImportImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        /// <summary>
        /// The filename is a native string pointer; on false, details come from the wand's
        /// exception.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickReadImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickReadImage_dll(IntPtr wand, IntPtr filename);

        /// <summary>
        /// length is the blob's byte count; the IntPtr overload reads from native memory.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickReadImageBlob", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickReadImageBlob_dll(IntPtr wand, byte[] blob, UInt64 length);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickReadImageBlob", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickReadImageBlob_dll(IntPtr wand, IntPtr blob, UInt64 length);

        /// <summary>
        /// order is the matrix side, so color_matrix holds order × order values: 3 gives 9, 5 gives
        /// 25.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRecolorImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickRecolorImage_dll(IntPtr wand, UInt64 order, double[] color_matrix);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRecolorImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickRecolorImage_dll(IntPtr wand, UInt64 order, IntPtr color_matrix);

        /// <summary>
        /// Returns the removed profile's bytes, with length receiving how many.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRemoveImageProfile", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickRemoveImageProfile_dll(IntPtr wand, IntPtr name, ref UInt64 length);

        /// <summary>
        /// page is a geometry string pointer.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickResetImagePage", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickResetImagePage_dll(IntPtr wand, IntPtr page);

        /// <summary>
        /// Setter imports from here on take their text as native string pointers and return the
        /// library's boolean.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetExtract", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetExtract_dll(IntPtr wand, IntPtr geometry);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetFilename", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetFilename_dll(IntPtr wand, IntPtr filename);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetFont", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetFont_dll(IntPtr wand, IntPtr font);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetFormat", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetFormat_dll(IntPtr wand, IntPtr format);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageArtifact", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageArtifact_dll(IntPtr wand, IntPtr artifact, IntPtr value);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageAttribute", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageAttribute_dll(IntPtr wand, IntPtr property, IntPtr value);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageFilename", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageFilename_dll(IntPtr wand, IntPtr filename);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageFormat", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageFormat_dll(IntPtr wand, IntPtr format);

        /// <summary>
        /// Note the extra format argument before key and value, unlike MagickSetOption below.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageOption", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageOption_dll(IntPtr wand, IntPtr format, IntPtr key, IntPtr value);

        /// <summary>
        /// Same sizing and storage pairing as the import overloads.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, byte[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ushort[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, uint[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, float[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, double[] pixels);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImagePixels", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, IntPtr pixels);

        /// <summary>
        /// length is the profile byte count, e.g. a byte[] of 3144 passes 3144.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageProfile", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageProfile_dll(IntPtr wand, IntPtr name, byte[] profile, UInt64 length);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageProfile", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageProfile_dll(IntPtr wand, IntPtr name, IntPtr profile, UInt64 length);

        /// <summary>
        /// progress_monitor is a raw pointer matching MagickProgressMonitor, and client_data is
        /// handed back to it on each call; the returned pointer is the monitor set before. The
        /// delegate behind the pointer must stay referenced while the wand can report.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageProgressMonitor", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickSetImageProgressMonitor_dll(IntPtr wand, IntPtr progress_monitor, IntPtr client_data);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageProperty", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetImageProperty_dll(IntPtr wand, IntPtr property, IntPtr value);

        /// <summary>
        /// Wand-wide option by key, both native string pointers.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetOption", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MagickSetOption_dll(IntPtr wand, IntPtr key, IntPtr value);

        /// <summary>
        /// A named delegate is needed because Func and Action cannot declare a ref parameter.
        /// </summary>
        private delegate IntPtr SizeCall(ref UInt64 size);

        // size_t * を 64 ビットの一時変数で受け、呼び出し元の 32 ビットの数へ書き戻す
        private static IntPtr WithSize(ref UInt32 count, SizeCall call)
        {
            // Seeded with the caller's value, so counts the native side reads as input arrive
            // unchanged.
            UInt64 size = count;
            IntPtr result = call(ref size);
            // The cast keeps the low 32 bits in an unchecked context, e.g. 4294967301 (2^32 + 5)
            // comes back as 5, while a count such as 12 round-trips exactly.
            count = (UInt32)size;
            return result;
        }

        /// <summary>
        /// Inside the lambda, ref size is a UInt64, so overload resolution picks the native import
        /// and this method does not call itself.
        /// </summary>
        private static IntPtr DrawGetStrokeDashArray_dll(IntPtr wand, ref UInt32 number_elements)
        {
            return WithSize(ref number_elements, (ref UInt64 size) => DrawGetStrokeDashArray_dll(wand, ref size));
        }

        private static IntPtr MagickGetImageArtifacts_dll(IntPtr wand, IntPtr pattern, ref UInt32 number_artifacts)
        {
            // Same round trip; the returned pointer is the artifact name array, number_artifacts
            // its count.
            return WithSize(ref number_artifacts, (ref UInt64 size) => MagickGetImageArtifacts_dll(wand, pattern, ref size));
        }

        private static IntPtr MagickGetImageProfiles_dll(IntPtr wand, IntPtr pattern, ref UInt32 number_profiles)
        {
            // Profiles, with the count narrowed to 32 bits.
            return WithSize(ref number_profiles, (ref UInt64 size) => MagickGetImageProfiles_dll(wand, pattern, ref size));
        }

        private static IntPtr MagickGetImageProperties_dll(IntPtr wand, IntPtr pattern, ref UInt32 number_properties)
        {
            return WithSize(ref number_properties, (ref UInt64 size) => MagickGetImageProperties_dll(wand, pattern, ref size));
        }

        private static IntPtr MagickGetOptions_dll(IntPtr wand, IntPtr pattern, ref UInt32 number_options)
        {
            return WithSize(ref number_options, (ref UInt64 size) => MagickGetOptions_dll(wand, pattern, ref size));
        }

        private static IntPtr MagickGetQuantumDepth_dll(ref UInt32 depth)
        {
            // Quantum depth narrowed to 32 bits; the text result passes through untouched.
            return WithSize(ref depth, (ref UInt64 size) => MagickGetQuantumDepth_dll(ref size));
        }

        private static IntPtr MagickGetQuantumRange_dll(ref UInt32 range)
        {
            // Quantum range through the same round trip.
            return WithSize(ref range, (ref UInt64 size) => MagickGetQuantumRange_dll(ref size));
        }

        private static IntPtr MagickGetSamplingFactors_dll(IntPtr wand, ref UInt32 number_factors)
        {
            // Sampling factor count narrowed the same way.
            return WithSize(ref number_factors, (ref UInt64 size) => MagickGetSamplingFactors_dll(wand, ref size));
        }

        private static IntPtr MagickGetVersion_dll(ref UInt32 version)
        {
            // Version number narrowed to 32 bits.
            return WithSize(ref version, (ref UInt64 size) => MagickGetVersion_dll(ref size));
        }

        private static IntPtr MagickQueryConfigureOptions_dll(IntPtr pattern, ref UInt32 number_options)
        {
            // pattern passes straight through; only the count is converted.
            return WithSize(ref number_options, (ref UInt64 size) => MagickQueryConfigureOptions_dll(pattern, ref size));
        }

        private static IntPtr MagickQueryFonts_dll(IntPtr pattern, ref UInt32 number_fonts)
        {
            return WithSize(ref number_fonts, (ref UInt64 size) => MagickQueryFonts_dll(pattern, ref size));
        }

        private static IntPtr MagickQueryFormats_dll(IntPtr pattern, ref UInt32 number_formats)
        {
            return WithSize(ref number_formats, (ref UInt64 size) => MagickQueryFormats_dll(pattern, ref size));
        }

        /// <summary>
        /// Named so the lambdas below can hand a uint[] to the 32-bit import overloads.
        /// </summary>
        private delegate bool SampleCall(uint[] samples);

        // LongPixel の標本は 32 ビットなので、ulong[] は同じ長さの 32 ビットの一時配列を通す。
        // 書き込みの前に一時配列へ写し、読み出しの後に ulong[] へ写し戻す
        private static bool WithSamples(ulong[] pixels, bool read, SampleCall call)
        {
            // The copy runs even for reads, so the native side starts from the caller's values cut
            // to 32 bits: 0x100000007 becomes 7.
            uint[] samples = Array.ConvertAll(pixels, pixel => (uint)pixel);
            // samples has exactly pixels.Length elements, so columns × rows × map length sizing
            // carries over.
            bool result = call(samples);
            // Write calls skip the copy-back, leaving the caller's ulong[] as passed.
            if (read)
            {
                // Each 32-bit sample widens without loss, e.g. 4294967295 stays 4294967295.
                for (int i = 0; i < pixels.Length; i++)
                    pixels[i] = samples[i];
            }
            return result;
        }

        private static bool MagickConstituteImage_dll(IntPtr wand, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // samples is uint[], so this resolves to the uint[] import rather than back to this
            // ulong[] overload; constitute only writes, hence false.
            return WithSamples(pixels, false, samples => MagickConstituteImage_dll(wand, columns, rows, map, storage, samples));
        }

        private static bool MagickExportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // Export fills the array, so read is true and values are copied back.
            return WithSamples(pixels, true, samples => MagickExportImagePixels_dll(wand, x, y, columns, rows, map, storage, samples));
        }

        private static bool MagickGetAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // Routes to the export entry through its alias, so it reads too.
            return WithSamples(pixels, true, samples => MagickGetAuthenticPixels_dll(wand, x, y, columns, rows, map, storage, samples));
        }

        private static bool MagickGetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // A read: values are copied back.
            return WithSamples(pixels, true, samples => MagickGetImagePixels_dll(wand, x, y, columns, rows, map, storage, samples));
        }

        private static bool MagickImportImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // Import only writes, hence false.
            return WithSamples(pixels, false, samples => MagickImportImagePixels_dll(wand, x, y, columns, rows, map, storage, samples));
        }

        private static bool MagickQueueAuthenticPixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // Routes to the import entry through its alias, so it writes: false.
            return WithSamples(pixels, false, samples => MagickQueueAuthenticPixels_dll(wand, x, y, columns, rows, map, storage, samples));
        }

        private static bool MagickSetImagePixels_dll(IntPtr wand, Int64 x, Int64 y, UInt64 columns, UInt64 rows, IntPtr map, StorageType storage, ulong[] pixels)
        {
            // Writes pixels into the image: false.
            return WithSamples(pixels, false, samples => MagickSetImagePixels_dll(wand, x, y, columns, rows, map, storage, samples));
        }
    }
}
