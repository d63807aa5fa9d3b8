/*
 * Wraps raw pointers returned by the native magick and wand DLLs in small value types, one per
 * kind of native object: images, draw info, magick wands, pixel wands, arrays of pixel wands,
 * pixel iterators, pixel views and drawing wands. Each struct needs an explicit cast to be built
 * from an IntPtr and converts back implicitly, so a handle can be passed straight to P/Invoke
 * signatures that take IntPtr. Destroy frees the native object through its matching destroy export
 * and stores the returned pointer in the handle. IsNull and the static Null give a zero handle to
 * test against. Five of the handles also expose Exception, which copies the native error text and
 * severity into a MagickException and then frees the native string.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    /// <summary>
    /// Value-type wrapper around one native image pointer; the sequential layout with a single
    /// IntPtr field gives it the same size as a bare pointer. Copies share the address, so
    /// whichever copy calls Destroy frees the image for all of them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ImageHandle
    {
        /// <summary>
        /// Native free routine for an image; Destroy writes the pointer it returns back into the
        /// handle.
        /// </summary>
        [DllImport("CORE_RL_magick_.dll", EntryPoint = "DestroyImage", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyImage(IntPtr image);

        #region Constructors
        /// <summary>
        /// Stores the pointer unchanged; no validity check is made, so any address, including zero,
        /// is accepted.
        /// </summary>
        public ImageHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        /// <summary>
        /// Requires a cast, so an IntPtr never becomes an ImageHandle silently; the reverse
        /// conversion below needs none.
        /// </summary>
        public static explicit operator ImageHandle(IntPtr ptr)
        {
            ImageHandle handle = new ImageHandle(ptr);
            return handle;
        }

        /// <summary>
        /// Lets the handle be passed wherever an IntPtr is expected, such as the native calls in
        /// this file, without unwrapping it first.
        /// </summary>
        public static implicit operator IntPtr(ImageHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        /// <summary>
        /// True only for the zero address; after Destroy the handle reads as null only if the
        /// native destroy call returned zero.
        /// </summary>
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Skips the native call on zero, so calling it on Null or on an already cleared handle
        /// does nothing. The native return value replaces ptr; because the struct is copied by
        /// value, only this instance is updated and other copies keep the old address.
        /// </summary>
        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyImage(this.ptr);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns a copy of the shared zero handle, so nothing done to the result changes the
        /// static field.
        /// </summary>
        public static ImageHandle Null
        {
            get
            {
                return ImageHandleNull;
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// The only instance field; zero means no native object is held.
        /// </summary>
        private IntPtr ptr;

        private static ImageHandle ImageHandleNull = new ImageHandle(IntPtr.Zero);
        #endregion

    };

    /// <summary>
    /// Same pattern as ImageHandle, for a native draw-info object; it has no Exception property, so
    /// errors cannot be read through this handle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DrawInfoHandle
    {
        /// <summary>
        /// Paired with Destroy; the pointer it returns is stored back into ptr.
        /// </summary>
        [DllImport("CORE_RL_magick_.dll", EntryPoint = "DestroyDrawInfo", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyDrawInfo(IntPtr draw_info);

        #region Constructors
        public DrawInfoHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator DrawInfoHandle(IntPtr ptr)
        {
            DrawInfoHandle handle = new DrawInfoHandle(ptr);
            return handle;
        }

        public static implicit operator IntPtr(DrawInfoHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyDrawInfo(this.ptr);
            }
        }
        #endregion

        #region Properties
        public static DrawInfoHandle Null
        {
            get
            {
                return DrawInfoHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        private static DrawInfoHandle DrawInfoHandleNull = new DrawInfoHandle(IntPtr.Zero);
        #endregion
    };

    /// <summary>
    /// Has only a private constructor, so no instance can be created from outside the class.
    /// </summary>
    public class Core
    {
        private Core() { }
    };

    /// <summary>
    /// Handle for a magick wand. Its imports come from the wand DLL rather than the magick DLL that
    /// ImageHandle and DrawInfoHandle use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MagickWandHandle
    {
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DestroyMagickWand", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyMagickWand(IntPtr wand);

        /// <summary>
        /// Returns a description string that the caller must release (the getter below frees it)
        /// and writes the severity through the ref argument.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickGetException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickGetException(IntPtr wand, ref ExceptionType severity);

        /// <summary>
        /// Releases memory allocated by the wand library; here it is used only for the exception
        /// description.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRelinquishMemory", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickRelinquishMemory(IntPtr memory);

        #region Constructors
        public MagickWandHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator MagickWandHandle(IntPtr ptr)
        {
            MagickWandHandle handle = new MagickWandHandle(ptr);
            return handle;
        }

        public static implicit operator IntPtr(MagickWandHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Same zero test as the other handles; Exception uses the same test to decide whether to
        /// call into the wand library at all.
        /// </summary>
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyMagickWand(this.ptr);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Queries the wand's current error on every access and builds a new MagickException;
        /// nothing is cached between reads.
        /// </summary>
        public MagickException Exception
        {
            get
            {
                // Defaults returned for a zero handle: UndefinedException severity and an empty
                // description, with no native call made.
                ExceptionType severity = ExceptionType.UndefinedException;
                string description = "";

                if (this.ptr != IntPtr.Zero)
                {
                    IntPtr desc = MagickGetException(this.ptr, ref severity);
                    // The text must be copied into a managed string before the next line frees the
                    // native buffer; swapping the two lines would read freed memory.
                    description = Marshal.PtrToStringAnsi(desc);
                    // Frees the native string so that repeated reads of Exception do not leak it;
                    // the pointer this call returns is ignored.
                    MagickRelinquishMemory(desc);
                }

                return new MagickException(description, severity);
            }
        }

        public static MagickWandHandle Null
        {
            get
            {
                return MagickWandHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        private static MagickWandHandle MagickWandHandleNull = new MagickWandHandle(IntPtr.Zero);
        #endregion
    };

    /// <summary>
    /// Handle for a single pixel wand; it mirrors MagickWandHandle but reads errors through
    /// PixelGetException.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PixelWandHandle
    {
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DestroyPixelWand", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyPixelWand(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "PixelGetException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr PixelGetException(IntPtr wand, ref ExceptionType severity);

        /// <summary>
        /// Each struct declares its own copy of this import because the declarations are private to
        /// their type; all of them bind the same export.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRelinquishMemory", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickRelinquishMemory(IntPtr memory);

        #region Constructors
        public PixelWandHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator PixelWandHandle(IntPtr ptr)
        {
            PixelWandHandle handle = new PixelWandHandle(ptr);
            return handle;
        }

        public static implicit operator IntPtr(PixelWandHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyPixelWand(this.ptr);
            }
        }
        #endregion

        #region Properties
        public MagickException Exception
        {
            get
            {
                ExceptionType severity = ExceptionType.UndefinedException;
                string description = "";

                if (this.ptr != IntPtr.Zero)
                {
                    // Same copy-then-free order as in the magick wand getter: take the text first,
                    // then relinquish the native buffer.
                    IntPtr desc = PixelGetException(this.ptr, ref severity);
                    description = Marshal.PtrToStringAnsi(desc);
                    MagickRelinquishMemory(desc);
                }

                return new MagickException(description, severity);
            }
        }

        public static PixelWandHandle Null
        {
            get
            {
                return PixelWandHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        private static PixelWandHandle PixelWandHandleNull = new PixelWandHandle(IntPtr.Zero);
        #endregion
    };

    /// <summary>
    /// Handle for a native array of pixel-wand pointers. It does not store the element count, so
    /// the caller must pass that count to Destroy and keep indexes within it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PixelWandAryHandle
    {
        /// <summary>
        /// Takes the array pointer together with the number of wands it holds.
        /// </summary>
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DestroyPixelWands", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyPixelWands(IntPtr wand, uint number_wands);

        #region Constructors
        public PixelWandAryHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator PixelWandAryHandle(IntPtr ptr)
        {
            PixelWandAryHandle aryhandle = new PixelWandAryHandle(ptr);
            return aryhandle;
        }

        public static implicit operator IntPtr(PixelWandAryHandle aryhandle)
        {
            return aryhandle.ptr;
        }
        #endregion

        #region Methods
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The length must be the array's element count and must not be negative, because the cast
        /// to uint turns, for example, -1 into 4294967295.
        /// </summary>
        public void Destroy(int length)
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyPixelWands(this.ptr, (uint)length);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads the index-th pointer slot straight from native memory at byte offset IntPtr.Size *
        /// index, so index 3 reads at offset 24 in a 64-bit process and at offset 12 in a 32-bit
        /// one. The index is not range-checked and must stay below the array's length; a zero array
        /// yields a zero PixelWandHandle instead.
        /// </summary>
        public PixelWandHandle this[int index]
        {
            get
            {
                if (this.ptr == IntPtr.Zero)
                {
                    return new PixelWandHandle(IntPtr.Zero);
                }

                // Only the pointer stored in the slot is wrapped, so the returned handle refers to
                // the same native wand that the array holds.
                return (PixelWandHandle)Marshal.ReadIntPtr(this.ptr, IntPtr.Size * index);
            }
        }

        public static PixelWandAryHandle Null
        {
            get
            {
                return PixelWandAryHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        private static PixelWandAryHandle PixelWandAryHandleNull = new PixelWandAryHandle(IntPtr.Zero);
        #endregion
    };

    /// <summary>
    /// Handle for a native pixel iterator, following the MagickWandHandle pattern with
    /// PixelGetIteratorException as the error source.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PixelIteratorHandle
    {
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DestroyPixelIterator", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyPixelIterator(IntPtr iterator);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "PixelGetIteratorException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr PixelGetIteratorException(IntPtr iterator, ref ExceptionType severity);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRelinquishMemory", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickRelinquishMemory(IntPtr memory);

        #region Constructors
        public PixelIteratorHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator PixelIteratorHandle(IntPtr ptr)
        {
            PixelIteratorHandle handle = new PixelIteratorHandle(ptr);
            return handle;
        }

        public static implicit operator IntPtr(PixelIteratorHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyPixelIterator(this.ptr);
            }
        }
        #endregion

        #region Properties
        public MagickException Exception
        {
            get
            {
                // For a zero iterator the result is an empty description with UndefinedException
                // severity, and no native call is made.
                ExceptionType severity = ExceptionType.UndefinedException;
                string description = "";

                if (this.ptr != IntPtr.Zero)
                {
                    IntPtr desc = PixelGetIteratorException(this.ptr, ref severity);
                    description = Marshal.PtrToStringAnsi(desc);
                    MagickRelinquishMemory(desc);
                }

                return new MagickException(description, severity);
            }
        }

        public static PixelIteratorHandle Null
        {
            get
            {
                return PixelIteratorHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        private static PixelIteratorHandle PixelIteratorHandleNull = new PixelIteratorHandle(IntPtr.Zero);
        #endregion
    };

    /// <summary>
    /// Handle for a native pixel view; its errors come from GetPixelViewException.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PixelViewHandle
    {
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DestroyPixelView", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyPixelView(IntPtr pixel_view);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "GetPixelViewException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetPixelViewException(IntPtr pixel_view, ref ExceptionType severity);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRelinquishMemory", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickRelinquishMemory(IntPtr memory);

        #region Constructors
        public PixelViewHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator PixelViewHandle(IntPtr ptr)
        {
            PixelViewHandle handle = new PixelViewHandle(ptr);
            return handle;
        }

        public static implicit operator IntPtr(PixelViewHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                this.ptr = DestroyPixelView(this.ptr);
            }
        }
        #endregion

        #region Properties
        public MagickException Exception
        {
            get
            {
                ExceptionType severity = ExceptionType.UndefinedException;
                string description = "";

                if (this.ptr != IntPtr.Zero)
                {
                    IntPtr desc = GetPixelViewException(this.ptr, ref severity);
                    description = Marshal.PtrToStringAnsi(desc);
                    // Frees the description only after it has been copied into a managed string
                    // above.
                    MagickRelinquishMemory(desc);
                }

                return new MagickException(description, severity);
            }
        }

        public static PixelViewHandle Null
        {
            get
            {
                return PixelViewHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        private static PixelViewHandle PixelViewHandleNull = new PixelViewHandle(IntPtr.Zero);
        #endregion

    };

    /// <summary>
    /// Handle for a native drawing wand; its errors come from DrawGetException.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DrawingWandHandle
    {
        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DestroyDrawingWand", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DestroyDrawingWand(IntPtr wand);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "DrawGetException", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DrawGetException(IntPtr wand, ref ExceptionType severity);

        [DllImport("CORE_RL_wand_.dll", EntryPoint = "MagickRelinquishMemory", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MagickRelinquishMemory(IntPtr memory);

        #region Constructors
        public DrawingWandHandle(IntPtr ptr) { this.ptr = ptr; }
        #endregion

        #region Overloads
        public static explicit operator DrawingWandHandle(IntPtr ptr)
        {
            DrawingWandHandle handle = new DrawingWandHandle(ptr);
            return handle;
        }

        public static implicit operator IntPtr(DrawingWandHandle handle)
        {
            return handle.ptr;
        }
        #endregion

        #region Methods
        public bool IsNull()
        {
            if (this.ptr == IntPtr.Zero)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            if (this.ptr != IntPtr.Zero)
            {
                // As in the other handles, the value returned by DestroyDrawingWand becomes the
                // new ptr, so IsNull afterwards reflects what the native call returned.
                this.ptr = DestroyDrawingWand(this.ptr);
            }
        }
        #endregion

        #region Properties
        public MagickException Exception
        {
            get
            {
                ExceptionType severity = ExceptionType.UndefinedException;
                string description = "";

                if (this.ptr != IntPtr.Zero)
                {
                    IntPtr desc = DrawGetException(this.ptr, ref severity);
                    description = Marshal.PtrToStringAnsi(desc);
                    MagickRelinquishMemory(desc);
                }

                return new MagickException(description, severity);
            }
        }

        public static DrawingWandHandle Null
        {
            get
            {
                return DrawingWandHandleNull;
            }
        }
        #endregion

        #region Private
        private IntPtr ptr;

        /// <summary>
        /// Shared zero instance behind Null; callers receive copies of it, never the field itself.
        /// </summary>
        private static DrawingWandHandle DrawingWandHandleNull = new DrawingWandHandle(IntPtr.Zero);
        #endregion
    };
}
