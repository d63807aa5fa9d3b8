/*
 * Wraps one palette index in a single byte and converts implicitly to and from int, so code can
 * treat it as a number while storage stays eight bits. Equality, hashing and text all read the
 * stored byte, so two packets built from ints that share the same low byte compare equal.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [StructLayout(LayoutKind.Sequential)]
    public struct IndexPacket
    {
        private byte value;

        /// <summary>
        /// In the default unchecked context the cast keeps only the low eight bits: 300 becomes 44
        /// and -1 becomes 255.
        /// </summary>
        public IndexPacket(int value)
        {
            this.value = (byte)value;
        }
        public static implicit operator IndexPacket(int value)
        {
            IndexPacket c = new IndexPacket(value);
            return c;
        }

        public static implicit operator int(IndexPacket obj)
        {
            return obj.value;
        }

        /// <summary>
        /// The byte itself is the hash, so equal values always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.value;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is IndexPacket)
            {
                if (((IndexPacket)obj).value == this.value)
                    return true;
            }

            return false;
        }

        public static bool Equals(IndexPacket obj1, IndexPacket obj2)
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

        public static bool operator ==(IndexPacket obj1, IndexPacket obj2)
        {
            return IndexPacket.Equals(obj1, obj2);
        }

        public static bool operator !=(IndexPacket obj1, IndexPacket obj2)
        {
            return !IndexPacket.Equals(obj1, obj2);
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
