/*
 * Wraps an unsigned 64-bit size with implicit conversions to and from UInt64, so sizes keep their
 * full range and are never negative. Equality, the operators, hashing and text all read the stored
 * value.
 */
using System;

namespace Welrodex.Magick.Q8
{
    public struct MagickSizeType
    {
        private UInt64 value;

        public MagickSizeType(UInt64 value)
        {
            this.value = value;
        }
        public static implicit operator MagickSizeType(UInt64 value)
        {
            MagickSizeType c = new MagickSizeType(value);
            return c;
        }

        public static implicit operator UInt64(MagickSizeType obj)
        {
            return obj.value;
        }

        /// <summary>
        /// In an unchecked context the cast keeps only the low 32 bits, so 4294967296 hashes as 0
        /// and 2147483648 gives a negative hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.value;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is MagickSizeType)
            {
                if (((MagickSizeType)obj).value == this.value)
                    return true;
            }

            return false;
        }

        public static bool Equals(MagickSizeType obj1, MagickSizeType obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;

            if (obj1 != null && obj2 != null)
            {
                if (obj1.value == obj2.value)
                    return true;
            }

            return false;
        }

        public static bool operator ==(MagickSizeType obj1, MagickSizeType obj2)
        {
            return MagickSizeType.Equals(obj1, obj2);
        }

        public static bool operator !=(MagickSizeType obj1, MagickSizeType obj2)
        {
            return !MagickSizeType.Equals(obj1, obj2);
        }

        /// <summary>
        /// Text is the plain decimal form of the stored number, with no unit.
        /// </summary>
        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
