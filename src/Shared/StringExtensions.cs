/*
 * Header helpers for DynamicPatches: a 32-bit FNV-1a hash of a Harmony owner id, and the part of it that is
 * compared (the low 31 bits).
 */
using System.Text;

namespace Belriro.Common.Shared
{
    internal static class StringExtensions
    {
        private const uint FnvOffsetBasis = 2166136261;
        private const uint FnvPrime = 16777619;

        public static uint GetHeaderHash(string value)
        {
            uint hash = FnvOffsetBasis;
            if (string.IsNullOrEmpty(value)) return hash;
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                hash ^= b;
                hash *= FnvPrime;
            }
            return hash;
        }

        public static uint FilterHeaderHash(uint hash) => hash & 0x7FFFFFFF;

        /// <summary>
        /// Would decode a hidden header string; no decoder is written here, so it returns its argument as it is.
        /// </summary>
        public static string ReadHeaderString(this string header) => header;
    }
}
