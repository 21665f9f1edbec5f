/*
 * Extension methods that turn MSTest's Assert calls into fluent checks such as
 * actual.should_be_equal_to(expected). Each method forwards to one Assert call and swaps the
 * arguments so that the receiver is the actual value. They live in MSTest's own namespace, so any
 * test file that already imports it can use them.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Microsoft.VisualStudio.TestTools.UnitTesting
{
    public static class TestExtensions
    {
        public static void should_be_null(this object value)
        {
            Assert.IsNull(value);
        }

        public static void should_not_be_null(this object value)
        {
            Assert.IsNotNull(value);
            
        }

        public static void should_be_equal_to(this object actual, object expected)
        {
            // Assert.AreEqual takes the expected value first, so the arguments are swapped here to
            // keep the receiver as the actual value in the failure message.
            Assert.AreEqual(expected, actual);
        }

        public static void should_be_equal_to(this object actual, object expected, string message)
        {
            Assert.AreEqual(expected, actual, message);
        }

        public static void should_not_be_equal_to(this object actual, object notExpected)
        {
            Assert.AreNotEqual(notExpected, actual);
        }

        public static void should_not_be_equal_to(this object actual, object notExpected, string withMessage)
        {
            Assert.AreNotEqual(notExpected, actual, withMessage);
        }

        /// <summary>
        /// This extends string, so "reason".should_fail() fails the test unconditionally, with that
        /// text as the message.
        /// </summary>
        public static void should_fail(this string message)
        {
            Assert.Fail(message);
        }

        public static void should_fail(this string message, params object[] parameters)
        {
            Assert.Fail(message, parameters);
        }

        /// <summary>
        /// IsInstanceOfType also passes for subclasses of OFTYPE, and it fails when actual is null.
        /// </summary>
        public static void should_be_of_type<OFTYPE>(this object actual)
        {
            Assert.IsInstanceOfType(actual, typeof(OFTYPE));
        }

        public static void should_not_be_of_type<OFTYPE>(this object actual)
        {
            Assert.IsNotInstanceOfType(actual, typeof(OFTYPE));
        }
    }
}
