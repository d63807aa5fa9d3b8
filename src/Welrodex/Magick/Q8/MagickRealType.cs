/*
 * Stores a real number as a float while exposing it as double through implicit conversions, so
 * every value passed in loses any precision beyond single precision. Comparison and hashing use
 * the stored float.
 */
using System;

namespace Welrodex.Magick.Q8
{
    public struct MagickRealType
    {
        private float value;

        /// <summary>
        /// The narrowing cast rounds to the nearest float: 0.1 comes back out as about
        /// 0.100000001490116, and values beyond float range become infinity.
        /// </summary>
        public MagickRealType(double value)
        {
            this.value = (float)value;
        }
        public static implicit operator MagickRealType(double value)
        {
            MagickRealType c = new MagickRealType(value);
            return c;
        }

        public static implicit operator double(MagickRealType obj)
        {
            return obj.value;
        }

        /// <summary>
        /// Truncates toward zero, so 2.7 and 2.2 both hash as 2; equal floats always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.value;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is MagickRealType)
            {
                // Compares the stored floats, so two doubles that round to the same float count as
                // equal.
                if (((MagickRealType)obj).value == this.value)
                    return true;
            }

            return false;
        }

        public static bool Equals(MagickRealType obj1, MagickRealType obj2)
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

        public static bool operator ==(MagickRealType obj1, MagickRealType obj2)
        {
            return MagickRealType.Equals(obj1, obj2);
        }

        public static bool operator !=(MagickRealType obj1, MagickRealType obj2)
        {
            return !MagickRealType.Equals(obj1, obj2);
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
