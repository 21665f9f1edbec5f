namespace System
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        /// <summary>
        /// Safe cast: null, or the default of a value type, when the object is not a T.
        /// </summary>
        public static T Cast<T>(this object value)
        {
            return value is T ? (T)value : default(T);
        }
    }
}
