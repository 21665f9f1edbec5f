/*
 * Readable bool checks, declared in the System namespace so they are visible wherever System is
 * imported.
 */
namespace System
{
    public static class BooleanExtensions
    {
        public static bool IsTrue(this bool boolean)
        {
            return boolean;
        }

        public static bool IsFalse(this bool boolean)
        {
            return !boolean;
        }
    }
}
