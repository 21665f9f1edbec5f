/*
 * Helpers that set up a mocked IRepository for the resource service tests; each adds one
 * expectation on Load or Remove, keyed on the class's shared id or originalResource fields.
 */
using Moq;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain;

namespace Universum.Tests.Queries
{
    public partial class ResourceServiceTests
    {
        private void setup_a_mock_that_handles_load_for_resource_id(ref Mock<IRepository> repository)
        {
            // Marked Verifiable, so a later Verify on the mock fails if Load was never called with
            // id.
            repository.Setup(callOn => callOn.Load<Resource>(id)).Returns(when_the_resource_is_requested).Verifiable();
        }

        private void setup_a_mock_that_returns_null(ref Mock<IRepository> repository)
        {
            repository.Setup(callOn => callOn.Load<Resource>(id)).Returns(nothing_should_be_returned_by_the_resource);
        }

        private void setup_a_mock_that_verifies_that_remove_is_called(ref Mock<IRepository> repository)
        {
            repository.Setup(callOn => callOn.Remove(originalResource)).Verifiable();
        }
    }
}
