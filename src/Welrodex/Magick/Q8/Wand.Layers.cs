/*
 * Stacker がレイヤー付き PSD を作るのに使う呼び出し: ピクセルワンドとその色、透明化、
 * 画像の種類と深さ、画像の追加、レイヤーの統合、複数画像の書き出し。
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Welrodex.Magick.Q8
{
	public partial class Wand
	{
		/// <summary>
		/// Returns a new pixel wand handle, whose color can be set with PixelSetColor below.
		/// </summary>
		[DllImport("CORE_RL_wand_.dll", EntryPoint = "NewPixelWand", CallingConvention = CallingConvention.Cdecl)]
		public static extern PixelWandHandle NewPixelWand();

		/// <summary>
		/// target is a pixel wand that supplies the color to match. alpha and fuzz are forwarded as
		/// doubles, and invert is marshalled as a native bool.
		/// </summary>
		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickTransparentPaintImage", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool MagickTransparentPaintImage(MagickWandHandle wand, PixelWandHandle target, double alpha, double fuzz, bool invert);

		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageType", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool MagickSetImageType(MagickWandHandle wand, ImageType image_type);

		/// <summary>
		/// depth is passed as a 64-bit unsigned integer.
		/// </summary>
		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetImageDepth", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool MagickSetImageDepth(MagickWandHandle wand, UInt64 depth);

		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickAddImage", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool MagickAddImage(MagickWandHandle wand, MagickWandHandle add_wand);

		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickSetFirstIterator", CallingConvention = CallingConvention.Cdecl)]
		public static extern void MagickSetFirstIterator(MagickWandHandle wand);

		/// <summary>
		/// Returns the handle the native call produces for the merged layers.
		/// </summary>
		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickMergeImageLayers", CallingConvention = CallingConvention.Cdecl)]
		public static extern MagickWandHandle MagickMergeImageLayers(MagickWandHandle wand, ImageLayerMethod method);

		/// <summary>
		/// The raw bindings take IntPtr arguments, and the public wrappers below supply the wand
		/// and a marshalled string.
		/// </summary>
		[DllImport("CORE_RL_wand_.dll", EntryPoint = "PixelSetColor", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool PixelSetColor_dll(IntPtr wand, IntPtr color);

		[DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickWriteImages", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool MagickWriteImages_dll(IntPtr wand, IntPtr filename, bool adjoin);

		/// <summary>
		/// color is copied as an ANSI string and freed after the call, and a null color is sent as
		/// a null pointer.
		/// </summary>
		public static bool PixelSetColor(PixelWandHandle wand, string color)
		{
			bool ret;
			IntPtr colortmp = IntPtr.Zero;
			try
			{
				if (color != null)
				{
					colortmp = Marshal.StringToHGlobalAnsi (color);
				}

				ret = PixelSetColor_dll (wand, colortmp);
			}
			finally {
				if (colortmp != IntPtr.Zero)
				{
					Marshal.FreeHGlobal (colortmp);
				}
			}
			return ret;
		}
		/// <summary>
		/// Encodes the filename as NUL-terminated UTF-8, like the other filename wrappers, and
		/// forwards adjoin unchanged.
		/// </summary>
		public static bool MagickWriteImages(MagickWandHandle wand, string filename, bool adjoin)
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

				ret = MagickWriteImages_dll(wand, utf8Filename, adjoin);
			}
			finally {
				if (utf8Filename != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(utf8Filename);
				}
			}
			return ret;
		}
	}
}
