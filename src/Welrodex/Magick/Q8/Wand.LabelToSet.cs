/*
 * Wraps native MagickWand calls that take strings or arrays, or return native buffers, and
 * converts data between managed and unmanaged memory around each *_dll call. Most string arguments
 * are copied to unmanaged ANSI buffers with Marshal.StringToHGlobalAnsi, while filenames are
 * encoded by hand as NUL-terminated UTF-8, and a null string reaches the native side as
 * IntPtr.Zero. Buffers allocated here are released in finally blocks with Marshal.FreeHGlobal.
 * Buffers returned by the native side are first copied into managed strings or arrays and then
 * given back through MagickRelinquishMemory. A null array argument is sent as IntPtr.Zero through
 * a separate overload of the native binding.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Welrodex.Magick.Q8
{
	public partial class Wand
	{
		/// <summary>
		/// The label is copied into an ANSI buffer, and a null label becomes a null pointer. The
		/// buffer is freed in finally, so it is released whether the native call returns or throws.
		/// </summary>
		public static bool MagickLabelImage(MagickWandHandle wand, string label)
		{
			bool ret;
			IntPtr labeltmp = IntPtr.Zero;
			try
			{
				if (label != null)
				{
					labeltmp = Marshal.StringToHGlobalAnsi (label);
				}

				ret = MagickLabelImage_dll (wand, labeltmp);
			}
			finally {
				if (labeltmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (labeltmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Each of the three strings is marshalled on its own, so any mix of them may be null. The
		/// handle produced by the native call is returned as is.
		/// </summary>
		public static MagickWandHandle MagickMontageImage(MagickWandHandle wand, DrawingWandHandle drawing_wand, string tile_geometry, string thumbnail_geometry, MontageMode mode, string frame)
		{
			MagickWandHandle ret;
			IntPtr tile_geometrytmp = IntPtr.Zero;
			IntPtr thumbnail_geometrytmp = IntPtr.Zero;
			IntPtr frametmp = IntPtr.Zero;
			try
			{
				if (tile_geometry != null)
				{
					tile_geometrytmp = Marshal.StringToHGlobalAnsi (tile_geometry);
				}
				if (thumbnail_geometry != null)
				{
					thumbnail_geometrytmp = Marshal.StringToHGlobalAnsi (thumbnail_geometry);
				}
				if (frame != null)
				{
					frametmp = Marshal.StringToHGlobalAnsi (frame);
				}

				ret = MagickMontageImage_dll (wand, drawing_wand, tile_geometrytmp, thumbnail_geometrytmp, mode, frametmp);
			}
			finally {
				// Each buffer is checked and freed separately. If converting a later string
				// throws, the earlier buffers are already allocated and the later ones are still
				// IntPtr.Zero, and this covers both.
				if (tile_geometrytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (tile_geometrytmp);
				}
				if (thumbnail_geometrytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (thumbnail_geometrytmp);
				}
				if (frametmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (frametmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// threshold_map follows the same pattern: an ANSI copy, or a null pointer when null, freed
		/// after the call.
		/// </summary>
		public static bool MagickOrderedPosterizeImage(MagickWandHandle wand, string threshold_map)
		{
			bool ret;
			IntPtr threshold_maptmp = IntPtr.Zero;
			try
			{
				if (threshold_map != null)
				{
					threshold_maptmp = Marshal.StringToHGlobalAnsi (threshold_map);
				}

				ret = MagickOrderedPosterizeImage_dll (wand, threshold_maptmp);
			}
			finally {
				if (threshold_maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (threshold_maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This works like MagickOrderedPosterizeImage, with the channel value forwarded unchanged
		/// to the channel-specific entry point.
		/// </summary>
		public static bool MagickOrderedPosterizeImageChannel(MagickWandHandle wand, ChannelType channel, string threshold_map)
		{
			bool ret;
			IntPtr threshold_maptmp = IntPtr.Zero;
			try
			{
				if (threshold_map != null)
				{
					threshold_maptmp = Marshal.StringToHGlobalAnsi (threshold_map);
				}

				ret = MagickOrderedPosterizeImageChannel_dll (wand, channel, threshold_maptmp);
			}
			finally {
				if (threshold_maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (threshold_maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// The filename is encoded as UTF-8 instead of the ANSI code page used for the other
		/// strings, so characters outside that code page are kept.
		/// </summary>
		public static bool MagickPingImage(MagickWandHandle wand, string filename)
		{
			bool ret;
			IntPtr utf8Filename = IntPtr.Zero;
			try
			{
				if (filename != null)
				{
					// For "é.png", GetBytes yields 6 bytes because é takes two in UTF-8. The code
					// then allocates 7 bytes, fills bytes 0–5 with the text and puts the
					// terminator in byte 6.
					byte[] encodedBytes = Encoding.GetEncoding("UTF-8").GetBytes(filename);
					int encodedBytesSize = encodedBytes.Length + 1; // +1 for NULL terminator
					utf8Filename = Marshal.AllocHGlobal(encodedBytesSize);
					Marshal.Copy(encodedBytes, 0, utf8Filename, encodedBytesSize - 1);
					// AllocHGlobal does not zero the memory it returns, so the terminating zero
					// must be written here, or the native side would read past the text.
					Marshal.WriteByte(utf8Filename, encodedBytesSize - 1, 0x00);
				}

				ret = MagickPingImage_dll(wand, utf8Filename);
			}
			finally {
				if (utf8Filename != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(utf8Filename);
				}
			}
			return ret;
		}
		/// <summary>
		/// A null blob is forwarded as a null pointer through the IntPtr overload of the binding.
		/// length is forwarded unchanged, and nothing here compares it with blob.Length, so the
		/// caller must keep the two consistent.
		/// </summary>
		public static bool MagickPingImageBlob(MagickWandHandle wand, byte[] blob, ulong length)
		{
			bool ret;
			if (blob != null)
			{
				ret = MagickPingImageBlob_dll (wand, blob, length);
			}
			else
			{
				ret = MagickPingImageBlob_dll (wand, IntPtr.Zero, length);
			}
			return ret;
		}
		/// <summary>
		/// The name is an ANSI copy freed in finally. The profile bytes follow the blob rule: a
		/// null array becomes IntPtr.Zero, and length is forwarded as given.
		/// </summary>
		public static bool MagickProfileImage(MagickWandHandle wand, string name, byte[] profile, ulong length)
		{
			bool ret;
			IntPtr nametmp = IntPtr.Zero;
			try
			{
				if (name != null)
				{
					nametmp = Marshal.StringToHGlobalAnsi (name);
				}
				if (profile != null)
				{
					ret = MagickProfileImage_dll (wand, nametmp, profile, length);
				}
				else
				{
					ret = MagickProfileImage_dll (wand, nametmp, IntPtr.Zero, length);
				}
			}
			finally {
				if (nametmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (nametmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Returns null when the native call yields a null pointer. Otherwise the text is copied
		/// into a managed string before the native buffer is released, so the result does not
		/// depend on native memory.
		/// </summary>
		public static string MagickQueryConfigureOption(string option)
		{
			string ret = null;
			IntPtr optiontmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;

			try
			{
				if (option != null)
				{
					optiontmp = Marshal.StringToHGlobalAnsi (option);
				}

				tmp = MagickQueryConfigureOption_dll(optiontmp);
				if (tmp != IntPtr.Zero)
				{
					ret = Marshal.PtrToStringAnsi (tmp);
				}

			}
			finally {
				// There are two release paths: optiontmp was allocated here and goes to
				// FreeHGlobal, while tmp came from the native library and goes back through
				// MagickRelinquishMemory.
				if (optiontmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (optiontmp);
				}
				if (tmp != IntPtr.Zero)
				{
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// The native call writes number_options through the ref. The same value then sets how many
		/// pointers are read from the returned array, and the caller also receives it. A null
		/// result leaves ret null.
		/// </summary>
		public static string[] MagickQueryConfigureOptions(string pattern, ref uint number_options)
		{
			string[] ret = null;
			IntPtr patterntmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			try
			{
				if (pattern != null)
				{
					patterntmp = Marshal.StringToHGlobalAnsi (pattern);
				}

				tmp = MagickQueryConfigureOptions_dll(patterntmp, ref number_options);
				if (tmp != IntPtr.Zero)
				{
					int number_optionsi = (int)number_options;
					ret = new string[number_optionsi];
					for (int i = 0; i < number_optionsi; i++)
					{
						// Entry i is at byte offset i * IntPtr.Size. With three options in a
						// 64-bit process, the pointers are read at offsets 0, 8 and 16.
						IntPtr ptr = Marshal.ReadIntPtr (tmp, i * IntPtr.Size);
						ret [i] = Marshal.PtrToStringAnsi (ptr);
					}
				}

			}
			finally {
				if (patterntmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (patterntmp);
				}
				if (tmp != IntPtr.Zero)
				{
					// The pointer array is released only after every string has been copied into
					// managed memory, so ret keeps no references into it.
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Copies a fixed block of doubles from the native result into a new managed array, then
		/// releases the native block. A null result gives null.
		/// </summary>
		public static double[] MagickQueryFontMetrics(MagickWandHandle wand, DrawingWandHandle drawing_wand, string text)
		{
			double[] ret = null;
			IntPtr texttmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			try
			{
				if (text != null)
				{
					texttmp = Marshal.StringToHGlobalAnsi (text);
				}

				tmp = MagickQueryFontMetrics_dll(wand, drawing_wand, texttmp);
				if (tmp != IntPtr.Zero)
				{
					// The native call reports no length, so the count is fixed here. 13 doubles of
					// 8 bytes each means 104 bytes are read from tmp.
					int retSize = 13;
					ret = new double[retSize];
					Marshal.Copy (tmp, ret, 0, retSize);
				}

			}
			finally {
				if (texttmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (texttmp);
				}
				if (tmp != IntPtr.Zero)
				{
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This uses the same pattern as MagickQueryConfigureOptions, with number_fonts filled by
		/// the native call and used to size the array. A non-null pointer with a count of zero
		/// gives an empty array, not null.
		/// </summary>
		public static string[] MagickQueryFonts(string pattern, ref uint number_fonts)
		{
			string[] ret = null;
			IntPtr patterntmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			try
			{
				if (pattern != null)
				{
					patterntmp = Marshal.StringToHGlobalAnsi (pattern);
				}

				tmp = MagickQueryFonts_dll(patterntmp, ref number_fonts);
				if (tmp != IntPtr.Zero)
				{
					int number_fontsi = (int)number_fonts;
					ret = new string[number_fontsi];
					for (int i = 0; i < number_fontsi; i++)
					{
						IntPtr ptr = Marshal.ReadIntPtr (tmp, i * IntPtr.Size);
						ret [i] = Marshal.PtrToStringAnsi (ptr);
					}
				}

			}
			finally {
				if (patterntmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (patterntmp);
				}
				if (tmp != IntPtr.Zero)
				{
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This does the same for format names. null comes back only when the native pointer is
		/// null, so callers must handle both null and an empty array.
		/// </summary>
		public static string[] MagickQueryFormats(string pattern, ref uint number_formats)
		{
			string[] ret = null;
			IntPtr patterntmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			try
			{
				if (pattern != null)
				{
					patterntmp = Marshal.StringToHGlobalAnsi (pattern);
				}

				tmp = MagickQueryFormats_dll(patterntmp, ref number_formats);
				if (tmp != IntPtr.Zero)
				{
					int number_formatsi = (int)number_formats;
					ret = new string[number_formatsi];
					for (int i = 0; i < number_formatsi; i++)
					{
						IntPtr ptr = Marshal.ReadIntPtr (tmp, i * IntPtr.Size);
						ret [i] = Marshal.PtrToStringAnsi (ptr);
					}
				}

			}
			finally {
				if (patterntmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (patterntmp);
				}
				if (tmp != IntPtr.Zero)
				{
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This matches MagickQueryFontMetrics except for the native entry point, and it also
		/// copies 13 doubles.
		/// </summary>
		public static double[] MagickQueryMultilineFontMetrics(MagickWandHandle wand, DrawingWandHandle drawing_wand, string text)
		{
			double[] ret = null;
			IntPtr texttmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			try
			{
				if (text != null)
				{
					texttmp = Marshal.StringToHGlobalAnsi (text);
				}

				tmp = MagickQueryMultilineFontMetrics_dll(wand, drawing_wand, texttmp);
				if (tmp != IntPtr.Zero)
				{
					int retSize = 13;
					ret = new double[retSize];
					Marshal.Copy (tmp, ret, 0, retSize);
				}

			}
			finally {
				if (texttmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (texttmp);
				}
				if (tmp != IntPtr.Zero)
				{
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// The six overloads differ only in the element type of pixels, which picks the matching
		/// overload of the native binding. Nothing here compares storage with that element type, so
		/// the caller must keep them in agreement. A null array is sent as IntPtr.Zero.
		/// </summary>
		public static bool MagickQueueAuthenticPixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, byte[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				// The managed array is handed straight to the binding rather than copied into a
				// buffer allocated here.
				if (pixels != null)
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the ushort variant of the overload above, with the same handling of map, storage
		/// and null pixels.
		/// </summary>
		public static bool MagickQueueAuthenticPixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, ushort[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the uint variant, handled the same way.
		/// </summary>
		public static bool MagickQueueAuthenticPixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, uint[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the ulong variant, handled the same way.
		/// </summary>
		public static bool MagickQueueAuthenticPixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, ulong[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the float variant, handled the same way.
		/// </summary>
		public static bool MagickQueueAuthenticPixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, float[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the double variant, handled the same way.
		/// </summary>
		public static bool MagickQueueAuthenticPixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, double[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickQueueAuthenticPixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Uses the same hand-built UTF-8 filename buffer as MagickPingImage, freed once the read
		/// call returns or throws.
		/// </summary>
		public static bool MagickReadImage(MagickWandHandle wand, string filename)
		{
			bool ret;
			IntPtr utf8Filename = IntPtr.Zero;
			try
			{
				if (filename != null)
				{
					byte[] encodedBytes = Encoding.GetEncoding("UTF-8").GetBytes(filename);
					int encodedBytesSize = encodedBytes.Length + 1; // +1 for NULL terminator
					utf8Filename = Marshal.AllocHGlobal(encodedBytesSize);
					Marshal.Copy(encodedBytes, 0, utf8Filename, encodedBytesSize - 1);
					Marshal.WriteByte(utf8Filename, encodedBytesSize - 1, 0x00);
				}

				ret = MagickReadImage_dll(wand, utf8Filename);
			}
			finally {
				if (utf8Filename != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(utf8Filename);
				}
			}
			return ret;
		}
		/// <summary>
		/// Mirrors MagickPingImageBlob: a null blob becomes a null pointer, and length is forwarded
		/// as given.
		/// </summary>
		public static bool MagickReadImageBlob(MagickWandHandle wand, byte[] blob, ulong length)
		{
			bool ret;
			if (blob != null)
			{
				ret = MagickReadImageBlob_dll (wand, blob, length);
			}
			else
			{
				ret = MagickReadImageBlob_dll (wand, IntPtr.Zero, length);
			}
			return ret;
		}
		/// <summary>
		/// color_matrix is passed as a flat array, or as IntPtr.Zero when null. order is forwarded
		/// untouched, and nothing here relates the array length to it.
		/// </summary>
		public static bool MagickRecolorImage(MagickWandHandle wand, uint order, double[] color_matrix)
		{
			bool ret;
			if (color_matrix != null)
			{
				ret = MagickRecolorImage_dll (wand, order, color_matrix);
			}
			else
			{
				ret = MagickRecolorImage_dll (wand, order, IntPtr.Zero);
			}
			return ret;
		}
		/// <summary>
		/// length works both ways: the native call writes it, and it then sets the size of the
		/// managed copy. For example, 560 gives a 560-byte array. When the native call returns
		/// null, ret stays null and length keeps whatever the native side wrote.
		/// </summary>
		public static byte[] MagickRemoveImageProfile(MagickWandHandle wand, string name, ref ulong length)
		{
			byte[] ret = null;
			IntPtr nametmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			try
			{
				if (name != null)
				{
					nametmp = Marshal.StringToHGlobalAnsi (name);
				}
				tmp = MagickRemoveImageProfile_dll (wand, nametmp, ref length);
				if (tmp != IntPtr.Zero)
				{
					// The ulong length is narrowed to int here because both the array size and
					// Marshal.Copy take an int count.
					int sizeInt = (int)length;
					ret = new byte[sizeInt];
					Marshal.Copy (tmp, ret, 0, sizeInt);
				}
			}
			finally {
				if (nametmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (nametmp);
				}
				if (tmp != IntPtr.Zero)
				{
					MagickRelinquishMemory (tmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// page is passed as an ANSI copy, or as a null pointer when null.
		/// </summary>
		public static bool MagickResetImagePage(MagickWandHandle wand, string page)
		{
			bool ret;
			IntPtr pagetmp = IntPtr.Zero;
			try
			{
				if (page != null)
				{
					pagetmp = Marshal.StringToHGlobalAnsi (page);
				}

				ret = MagickResetImagePage_dll (wand, pagetmp);
			}
			finally {
				if (pagetmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (pagetmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// geometry uses the same ANSI-copy pattern, freed in finally.
		/// </summary>
		public static bool MagickSetExtract(MagickWandHandle wand, string geometry)
		{
			bool ret;
			IntPtr geometrytmp = IntPtr.Zero;
			try
			{
				if (geometry != null)
				{
					geometrytmp = Marshal.StringToHGlobalAnsi (geometry);
				}

				ret = MagickSetExtract_dll (wand, geometrytmp);
			}
			finally {
				if (geometrytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (geometrytmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the third filename wrapper built on the UTF-8 encoding rather than ANSI.
		/// </summary>
		public static bool MagickSetFilename(MagickWandHandle wand, string filename)
		{
			bool ret;
			IntPtr utf8Filename = IntPtr.Zero;
			try
			{
				if (filename != null)
				{
					byte[] encodedBytes = Encoding.GetEncoding("UTF-8").GetBytes(filename);
					int encodedBytesSize = encodedBytes.Length + 1; // +1 for NULL terminator
					utf8Filename = Marshal.AllocHGlobal(encodedBytesSize);
					Marshal.Copy(encodedBytes, 0, utf8Filename, encodedBytesSize - 1);
					Marshal.WriteByte(utf8Filename, encodedBytesSize - 1, 0x00);
				}

				ret = MagickSetFilename_dll(wand, utf8Filename);
			}
			finally {
				if (utf8Filename != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(utf8Filename);
				}
			}
			return ret;
		}
		/// <summary>
		/// The font name is passed as ANSI, unlike the UTF-8 filenames.
		/// </summary>
		public static bool MagickSetFont(MagickWandHandle wand, string font)
		{
			bool ret;
			IntPtr fonttmp = IntPtr.Zero;
			try
			{
				if (font != null)
				{
					fonttmp = Marshal.StringToHGlobalAnsi (font);
				}

				ret = MagickSetFont_dll (wand, fonttmp);
			}
			finally {
				if (fonttmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (fonttmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// The format string is passed as an ANSI copy freed after the call.
		/// </summary>
		public static bool MagickSetFormat(MagickWandHandle wand, string format)
		{
			bool ret;
			IntPtr formattmp = IntPtr.Zero;
			try
			{
				if (format != null)
				{
					formattmp = Marshal.StringToHGlobalAnsi (format);
				}

				ret = MagickSetFormat_dll (wand, formattmp);
			}
			finally {
				if (formattmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (formattmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// artifact and value are converted independently, so either may be null and each is freed
		/// only if it was allocated.
		/// </summary>
		public static bool MagickSetImageArtifact(MagickWandHandle wand, string artifact, string value)
		{
			bool ret;
			IntPtr artifacttmp = IntPtr.Zero;
			IntPtr valuetmp = IntPtr.Zero;
			try
			{
				if (artifact != null)
				{
					artifacttmp = Marshal.StringToHGlobalAnsi (artifact);
				}
				if (value != null)
				{
					valuetmp = Marshal.StringToHGlobalAnsi (value);
				}

				ret = MagickSetImageArtifact_dll (wand, artifacttmp, valuetmp);
			}
			finally {
				if (artifacttmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (artifacttmp);
				}
				if (valuetmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (valuetmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This uses the same two-string pattern as MagickSetImageArtifact, calling the attribute
		/// entry point.
		/// </summary>
		public static bool MagickSetImageAttribute(MagickWandHandle wand, string property, string value)
		{
			bool ret;
			IntPtr propertytmp = IntPtr.Zero;
			IntPtr valuetmp = IntPtr.Zero;
			try
			{
				if (property != null)
				{
					propertytmp = Marshal.StringToHGlobalAnsi (property);
				}
				if (value != null)
				{
					valuetmp = Marshal.StringToHGlobalAnsi (value);
				}

				ret = MagickSetImageAttribute_dll (wand, propertytmp, valuetmp);
			}
			finally {
				if (propertytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (propertytmp);
				}
				if (valuetmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (valuetmp);
				}
			}
			return ret;
		}
		public static bool MagickSetImageFilename(MagickWandHandle wand, string filename)
		{
			bool ret;
			IntPtr utf8Filename = IntPtr.Zero;
			try
			{
				if (filename != null)
				{
					byte[] encodedBytes = Encoding.GetEncoding("UTF-8").GetBytes(filename);
					int encodedBytesSize = encodedBytes.Length + 1; // +1 for NULL terminator
					utf8Filename = Marshal.AllocHGlobal(encodedBytesSize);
					Marshal.Copy(encodedBytes, 0, utf8Filename, encodedBytesSize - 1);
					Marshal.WriteByte(utf8Filename, encodedBytesSize - 1, 0x00);
				}

				ret = MagickSetImageFilename_dll(wand, utf8Filename);
			}
			finally {
				if (utf8Filename != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(utf8Filename);
				}
			}
			return ret;
		}
		public static bool MagickSetImageFormat(MagickWandHandle wand, string format)
		{
			bool ret;
			IntPtr formattmp = IntPtr.Zero;
			try
			{
				if (format != null)
				{
					formattmp = Marshal.StringToHGlobalAnsi (format);
				}

				ret = MagickSetImageFormat_dll (wand, formattmp);
			}
			finally {
				if (formattmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (formattmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Makes three independent ANSI copies. Because each is freed only when non-zero, a failure
		/// while converting a later string still frees the earlier ones.
		/// </summary>
		public static bool MagickSetImageOption(MagickWandHandle wand, string format, string key, string value)
		{
			bool ret;
			IntPtr formattmp = IntPtr.Zero;
			IntPtr keytmp = IntPtr.Zero;
			IntPtr valuetmp = IntPtr.Zero;
			try
			{
				if (format != null)
				{
					formattmp = Marshal.StringToHGlobalAnsi (format);
				}
				if (key != null)
				{
					keytmp = Marshal.StringToHGlobalAnsi (key);
				}
				if (value != null)
				{
					valuetmp = Marshal.StringToHGlobalAnsi (value);
				}

				ret = MagickSetImageOption_dll (wand, formattmp, keytmp, valuetmp);
			}
			finally {
				if (formattmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (formattmp);
				}
				if (keytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (keytmp);
				}
				if (valuetmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (valuetmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Uses the same overload scheme as MagickQueueAuthenticPixels: the element type of pixels
		/// picks the binding overload, a null array becomes IntPtr.Zero, and map is an ANSI copy
		/// freed in finally.
		/// </summary>
		public static bool MagickSetImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, byte[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the ushort variant of the overload above.
		/// </summary>
		public static bool MagickSetImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, ushort[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the uint variant.
		/// </summary>
		public static bool MagickSetImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, uint[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the ulong variant.
		/// </summary>
		public static bool MagickSetImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, ulong[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the float variant.
		/// </summary>
		public static bool MagickSetImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, float[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// This is the double variant.
		/// </summary>
		public static bool MagickSetImagePixels(MagickWandHandle wand, int x, int y, uint columns, uint rows, string map, StorageType storage, double[] pixels)
		{
			bool ret;
			IntPtr maptmp = IntPtr.Zero;
			try
			{
				if (map != null)
				{
					maptmp = Marshal.StringToHGlobalAnsi (map);
				}
				if (pixels != null)
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, pixels);
				}
				else
				{
					ret = MagickSetImagePixels_dll (wand, x, y, columns, rows, maptmp, storage, IntPtr.Zero);
				}
			}
			finally {
				if (maptmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (maptmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Marshals its arguments the same way as MagickProfileImage, but calls the set-profile
		/// entry point.
		/// </summary>
		public static bool MagickSetImageProfile(MagickWandHandle wand, string name, byte[] profile, ulong length)
		{
			bool ret;
			IntPtr nametmp = IntPtr.Zero;
			try
			{
				if (name != null)
				{
					nametmp = Marshal.StringToHGlobalAnsi (name);
				}
				if (profile != null)
				{
					ret = MagickSetImageProfile_dll (wand, nametmp, profile, length);
				}
				else
				{
					ret = MagickSetImageProfile_dll (wand, nametmp, IntPtr.Zero, length);
				}
			}
			finally {
				if (nametmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (nametmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Returns the previously installed monitor wrapped as a delegate, or null when the native
		/// call returns a null pointer. A null progress_monitor is sent as IntPtr.Zero. client_data
		/// is passed through untouched.
		/// </summary>
		public static MagickProgressMonitor MagickSetImageProgressMonitor(MagickWandHandle wand, MagickProgressMonitor progress_monitor, IntPtr client_data)
		{
			MagickProgressMonitor ret = null;
			IntPtr progress_monitortmp = IntPtr.Zero;
			IntPtr tmp = IntPtr.Zero;
			if (progress_monitor != null)
			{
				// The function pointer stays valid only while its delegate is alive, which is why
				// the GCHandle below is allocated.
				progress_monitortmp = Marshal.GetFunctionPointerForDelegate (progress_monitor);
				// 画像（とその複製）が後から呼び出すので、デリゲートは解放せずプロセスの間保持する
				GCHandle.Alloc (progress_monitor);
			}
			tmp = MagickSetImageProgressMonitor_dll(wand, progress_monitortmp, client_data);
			if (tmp != IntPtr.Zero)
			{
				ret = (MagickProgressMonitor)Marshal.GetDelegateForFunctionPointer (tmp, typeof(MagickProgressMonitor));
			}
			return ret;
		}
		/// <summary>
		/// property and value are separate ANSI copies, each optional and freed in finally.
		/// </summary>
		public static bool MagickSetImageProperty(MagickWandHandle wand, string property, string value)
		{
			bool ret;
			IntPtr propertytmp = IntPtr.Zero;
			IntPtr valuetmp = IntPtr.Zero;
			try
			{
				if (property != null)
				{
					propertytmp = Marshal.StringToHGlobalAnsi (property);
				}
				if (value != null)
				{
					valuetmp = Marshal.StringToHGlobalAnsi (value);
				}

				ret = MagickSetImageProperty_dll (wand, propertytmp, valuetmp);
			}
			finally {
				if (propertytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (propertytmp);
				}
				if (valuetmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (valuetmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// key and value use the same two-string pattern, applied to the wand rather than to the
		/// current image.
		/// </summary>
		public static bool MagickSetOption(MagickWandHandle wand, string key, string value)
		{
			bool ret;
			IntPtr keytmp = IntPtr.Zero;
			IntPtr valuetmp = IntPtr.Zero;
			try
			{
				if (key != null)
				{
					keytmp = Marshal.StringToHGlobalAnsi (key);
				}
				if (value != null)
				{
					valuetmp = Marshal.StringToHGlobalAnsi (value);
				}

				ret = MagickSetOption_dll (wand, keytmp, valuetmp);
			}
			finally {
				if (keytmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (keytmp);
				}
				if (valuetmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (valuetmp);
				}
			}
			return ret;
		}
	}
}
