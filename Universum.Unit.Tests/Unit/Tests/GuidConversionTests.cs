/*
 * Tests the ToLong and ToInt extensions on Guid using GUIDs built from small leading fields, with
 * all eleven constructor arguments as integers.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
namespace Universum.Unit.Tests
{
   [TestClass]
   public class GuidConversionTests
    {
        [TestMethod]
       public void should_convert_guid_to_long()
        {
            var guid = new Guid(1, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0);
            var actual = guid.ToLong();
            // 8589934593 is 2 × 2^32 + 1, which puts the second field (2) in the upper 32 bits and
            // the first field (1) in the lower 32 bits.
            Assert.AreEqual(8589934593, actual);
        }

        [TestMethod]
        public void should_convert_guid_to_int()
        {
            var guid = new Guid(1, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0);
            var actual = guid.ToInt();
            // In both cases the expected result equals the first constructor field, 1 here and 2
            // below.
            Assert.AreEqual(1, actual);

            guid = new Guid(2, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0);
            actual = guid.ToInt();
            Assert.AreEqual(2, actual);
        }
    }
}
