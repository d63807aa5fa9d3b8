/*
 * Holds a signed 64-bit offset and converts implicitly to and from Int64 without loss, so offsets
 * pass through arithmetic unchanged. The instance and static Equals, the operators and ToString
 * all work on the stored Int64 value.
 */
using System;

namespace Welrodex.Magick.Q8
{
    public struct MagickOffsetType
    {
        private Int64 value;

        public MagickOffsetType(Int64 value)
        {
            this.value = value;
        }
        public static implicit operator MagickOffsetType(Int64 value)
        {
            MagickOffsetType c = new MagickOffsetType(value);
            return c;
        }

        public static implicit operator Int64(MagickOffsetType obj)
        {
            return obj.value;
        }

        /// <summary>
        /// The cast keeps the low 32 bits, so 4294967297 hashes as 1; values that differ only above
        /// bit 31 share a hash, though equal values still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.value;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is MagickOffsetType)
            {
                if (((MagickOffsetType)obj).value == this.value)
                    return true;
            }

            return false;
        }

        public static bool Equals(MagickOffsetType obj1, MagickOffsetType obj2)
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

        /// <summary>
        /// Both operators go through the static Equals, so == and != always agree with each other.
        /// </summary>
        public static bool operator ==(MagickOffsetType obj1, MagickOffsetType obj2)
        {
            return MagickOffsetType.Equals(obj1, obj2);
        }

        public static bool operator !=(MagickOffsetType obj1, MagickOffsetType obj2)
        {
            return !MagickOffsetType.Equals(obj1, obj2);
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
