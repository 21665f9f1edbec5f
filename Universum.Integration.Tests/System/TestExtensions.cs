using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace System {
    /// <summary>
    /// Provides helper extensions for testing 
    /// </summary>
    public static class TestExtensions {

        /// <summary>
        /// Asserts that the specified object must be null
        /// </summary>
        public static void should_be_null(this object value) {
            // Note the argument order. MSTest takes expected first, so the extensions below swap
            // actual and expected to keep failure messages correct.
            Assert.IsNull(value);
        }

        /// <summary>
        /// Asserts that the specified object must not be null
        /// </summary>
        public static void should_not_be_null(this object value) {
            Assert.IsNotNull(value);
        }

        /// <summary>
        /// Asserts that the specified object actual is equal to another object expected
        /// </summary>
        public static void should_be_equal_to(this object actual, object expected) {
            Assert.AreEqual(expected, actual);
        }

        /// <summary>
        /// Asserts that the specified object actual is equal to another object expected
        /// </summary>
        public static void should_be_equal_to(this object actual, object expected, string message) {
            Assert.AreEqual(expected, actual, message);
        }

        /// <summary>
        /// Asserts that the specified object actual must not be equal to another object expected
        /// </summary>
        public static void should_not_be_equal_to(this object actual, object notExpected) {
            Assert.AreNotEqual(notExpected, actual);
        }

        /// <summary>
        /// Asserts that the specified object actual must not be equal to another object expected
        /// </summary>
        public static void should_not_be_equal_to(this object actual, object notExpected, string withMessage) {
            Assert.AreNotEqual(notExpected, actual, withMessage);
        }

        /// <summary>
        /// Makes the assert to fail with the specified message
        /// </summary>
        public static void should_fail(this string message) {
            Assert.Fail(message);
        }

        /// <summary>
        /// Makes the assert to fail with the specified message and arguments
        /// </summary>
        public static void should_fail(this string message, params object[] parameters) {
            // The message is used as a format string with these parameters, so literal braces in
            // it must be escaped.
            Assert.Fail(message, parameters);
        }

        /// <summary>
        /// Asserts that the object actual must be an instance of OFTYPE
        /// </summary>
        public static void should_be_of_type<OFTYPE>(this object actual) {
            // This fails on null, because null is an instance of no type.
            Assert.IsInstanceOfType(actual, typeof(OFTYPE));
        }
        /// <summary>
        /// Asserts that the object actual must not be an instance of OFTYPE
        /// </summary>
        public static void should_not_be_of_type<OFTYPE>(this object actual) {
            // Null passes this check, since it is not an instance of OFTYPE.
            Assert.IsNotInstanceOfType(actual, typeof(OFTYPE));
        }

    }

}
