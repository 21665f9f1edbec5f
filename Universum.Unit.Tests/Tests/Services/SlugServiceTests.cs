/*
 * Tests FriendlyUrlServiceImpl.CreateSlugFrom with fresh, unconfigured mocks of the principal and
 * the repository. The expected outputs fix the slug rules: spaces become dashes, letters outside
 * plain ASCII are dropped as separators, runs of dashes collapse to one, and dashes at either end
 * are trimmed. For example, "notă mare" becomes "not-mare" because the "ă" and the following space
 * merge into a single dash.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Model.Services;
using Universum.Model.Domain;
using Universum.Infrastructure.Persistence;
using Moq;
using System.Security.Principal;
namespace Universum.Tests.Services
{
    [TestClass]
    public class SlugServiceTests
    {
        private Mock<IRepository> _Repository;
        private Mock<IPrincipal> _Principal;

        [TestInitialize]
        public void create_the_mocks()
        {
            // New mocks for each test keep setups and recorded calls from leaking between tests.
            // They have no setups, so any call on them returns Moq defaults.
            _Repository = new Mock<IRepository>();
            _Principal = new Mock<IPrincipal>();
        }

        [TestMethod]
        public void should_convert_a_simple_string_to_slug()
        {
            var target = "simple slug";
            var friendlyUrlService = new FriendlyUrlServiceImpl(_Principal.Object, _Repository.Object);
            var actual = friendlyUrlService.CreateSlugFrom(target);
            Assert.AreEqual("simple-slug", actual);
        }



        [TestMethod]
        public void should_convert_a_more_complete_example_to_slug()
        {
            var target = "a more complete example of a slug";
            var friendlyUrlService = new FriendlyUrlServiceImpl(_Principal.Object, _Repository.Object);
            var actual = friendlyUrlService.CreateSlugFrom(target);
            Assert.AreEqual("a-more-complete-example-of-a-slug", actual);
        }

        [TestMethod]
        public void should_convert_even_examples_using_diacritics()
        {
            // Trace: "Î" becomes a leading dash that is then trimmed, giving "n". In "pădurea" the
            // "ă" becomes a dash, giving "p-durea". The result is "n-p-durea-cu-alune".
            var target = "În pădurea cu alune";
            var friendlyUrlService = new FriendlyUrlServiceImpl(_Principal.Object, _Repository.Object);
            var actual = friendlyUrlService.CreateSlugFrom(target);
            Assert.AreEqual("n-p-durea-cu-alune", actual);
        }


        [TestMethod]
        public void should_convert_example_using_numbers()
        {
            var target = "10 este o nota mare";
            var friendlyUrlService = new FriendlyUrlServiceImpl(_Principal.Object, _Repository.Object);
            var actual = friendlyUrlService.CreateSlugFrom(target);
            Assert.AreEqual("10-este-o-nota-mare", actual);
        }

        [TestMethod]
        public void should_convert_multiple_dashes_to_a_single_dash()
        {
            // The double space after "10" and the "ă" followed by a space each produce more than
            // one dash, and both runs collapse to one dash.
            var target = "10  este o notă mare";
            var friendlyUrlService = new FriendlyUrlServiceImpl(_Principal.Object, _Repository.Object);
            var actual = friendlyUrlService.CreateSlugFrom(target);
            Assert.AreEqual("10-este-o-not-mare", actual);
        }

        [TestMethod]
        public void should_remove_dash_from_front_and_back()
        {
            // The final "ă" in "stă" turns into a trailing dash, which is trimmed along with the
            // leading one from "Î".
            var target = "În pădurea cu alune stă";
            var friendlyUrlService = new FriendlyUrlServiceImpl(_Principal.Object, _Repository.Object);
            var actual=friendlyUrlService.CreateSlugFrom(target);
            Assert.AreEqual("n-p-durea-cu-alune-st", actual);
        }
    }
}
