/*
 * Holds one 8-bit colour channel sample and converts implicitly to and from int, so channel math
 * runs in int and narrows only when stored back. Sequential layout fixes the field order for
 * marshalling, and equality, hashing and text all use the stored byte.
 */
using System;
using System.Runtime.InteropServices;

namespace Welrodex.Magick.Q8
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Quantum
    {
        private byte value;

        /// <summary>
        /// In the default unchecked context, values outside 0 to 255 wrap rather than clamp: 256
        /// stores 0 and -10 stores 246, so callers must clamp before converting.
        /// </summary>
        public Quantum(int value)
        {
            this.value = (byte)value;
        }

        public static implicit operator Quantum(int value)
        {
            Quantum c = new Quantum(value);
            return c;
        }

        public static implicit operator int(Quantum obj)
        {
            return obj.value;
        }

        public override int GetHashCode()
        {
            return this.value;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is Quantum)
            {
                if (((Quantum)obj).value == this.value)
                    return true;
            }

            return false;
        }

        public static bool Equals(Quantum obj1, Quantum obj2)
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

        public static bool operator ==(Quantum obj1, Quantum obj2)
        {
            return Quantum.Equals(obj1, obj2);
        }

        public static bool operator !=(Quantum obj1, Quantum obj2)
        {
            return !Quantum.Equals(obj1, obj2);
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
