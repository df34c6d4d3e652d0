/*
 * Reads, sets and clears single bits of a byte using bit numbers 1 to 8, counted from the most
 * significant end. It also tests byte arrays for null or empty.
 */
using System;

namespace Ixdalin.FeatureBits
{
    public static class ByteExtensions
    {
        public static bool IsBitOn(this byte b, int bitNumber)
        {
            // Out-of-range numbers are rejected before any shift, so every mask built stays within
            // one byte.
            if (bitNumber < 1 || bitNumber > 8)
            {
                throw new ArgumentOutOfRangeException(nameof(bitNumber), "Bit number must be 1 to 8");
            }

            var shift = GetShiftValue(bitNumber);
            return (b & (1 << shift)) != 0;
        }

        public static byte SetBitOn(this byte b, int bitNumber)
        {
            if (bitNumber < 1 || bitNumber > 8)
            {
                throw new ArgumentOutOfRangeException(nameof(bitNumber), "Bit number must be 1 to 8");
            }

            var shift = GetShiftValue(bitNumber);
            return (byte) (b | (1 << shift));
        }

        public static byte SetBitOff(this byte b, int bitNumber)
        {
            if (bitNumber < 1 || bitNumber > 8)
            {
                throw new ArgumentOutOfRangeException(nameof(bitNumber), "Bit number must be 1 to 8");
            }

            var shift = GetShiftValue(bitNumber);
            return (byte)(b & ~(1 << shift));
        }

        /// <summary>
        /// Bit 1 is the high bit. Bit 1 gives shift 7 (mask 0x80) and bit 8 gives shift 0 (mask
        /// 0x01).
        /// </summary>
        private static int GetShiftValue(int bitNumber)
        {
            return 8 - bitNumber;
        }

        public static bool IsNullOrEmpty(this byte[] b)
        {
            return b == null || b.Length == 0;
        }
    }
}
