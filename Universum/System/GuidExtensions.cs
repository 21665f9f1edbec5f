/*
 * Packs a Guid's leading bytes into numbers, little-endian: ToInt uses four bytes and can be
 * negative, while ToLong uses five bytes and is never negative.
 */
namespace System
{
    public static class GuidExtensions
    {
        public static long ToLong(this Guid guid)
        {
            byte[] buffer = guid.ToByteArray();
            // Each byte is widened to long before shifting, so the fifth byte lands in bits 32–39
            // and the upper three bytes remain zero.
            return buffer[0] | ((long)buffer[1]) << 8 | ((long)buffer[2]) << 16 | ((long)buffer[3]) << 24 | ((long)buffer[4]) << 32;
        }

        public static int ToInt(this Guid guid)
        {
            byte[] buffer = guid.ToByteArray();
            // When the fourth byte has its high bit set, the shift by 24 sets the sign bit, so the
            // result is negative.
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }
    }
}
