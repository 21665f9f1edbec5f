/*
 * Tests FileResourceService.FindById against Moq fakes of IRepository and IFileService. Before
 * each test a fixed id and a matching Resource are built, and private helpers arrange the mocks
 * around that resource's id and path. FindById is expected to return null when the file service
 * reports the path as missing, and a resource with content when the file exists. The remaining
 * tests call the repository mock directly, so they check only the mock arrangements.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain;
using Moq;
using Universum.Model.Services;
using System.IO;

namespace Universum.Tests.Queries
{   
    [TestClass]
    public partial class ResourceServiceTests
    {
        Guid id;
        Resource originalResource;
        [TestInitialize]
        public void on_initializing_a_new_test()
        {
            // The id is fixed so that the repository setups keyed on it match the id that FindById
            // passes through.
            id = new Guid("11223345-2649-1212-2132-554456798211");
            // The file-service setups match on this Path value, so FindById must ask for
            // "home/user" for those setups to apply.
            originalResource =new Resource(){ ID=id,Owner="admin",Path="home/user",ContentType="image/png"};
        }

        [TestMethod]
        public void remove_resource_from_repository_if_it_is_not_found_on_the_fileSystem()
        {
            Mock<IFileService> fileService = new Mock<IFileService>();
            Mock<IRepository> repository = new Mock<IRepository>();

            setup_a_mock_that_handles_load_for_resource_id(ref repository);
            // The helper replaces fileService through ref with a fresh mock, so it must run before
            // the service is constructed. Any setups made earlier on the old mock would be lost.
            setup_a_mock_on_fileService_to_return_false_on_exists_path(ref fileService);

            var resourceService = new FileResourceService(repository.Object, fileService.Object);
            var actual = resourceService.FindById(id);

            actual.should_be_null();
            // VerifyAll fails if any repository setup, such as the load for this id, was never
            // invoked by FindById.
            repository.VerifyAll();
        }

        [TestMethod]
        public void return_requested_resource_if_its_found()
        {
            Mock<IFileService> fileService = new Mock<IFileService>();
            Mock<IRepository> repository = new Mock<IRepository>();

            setup_a_mock_on_fileService_to_return_true_on_exists_path(ref fileService);
            // The fake stream holds one byte, which is enough for FindById to give the resource a
            // non-null Content.
            setup_a_mock_on_fileService_to_return_aMemoryStream(ref fileService);
            setup_a_mock_that_handles_load_for_resource_id(ref repository);

            var resourceService = new FileResourceService(repository.Object, fileService.Object);

            var actual = resourceService.FindById(id);

            actual.should_not_be_null();
            actual.Content.should_not_be_null();
        }

        /// <summary>
        /// Discards whatever mock the caller passed and creates a new one, so the caller's earlier
        /// setups on fileService do not survive this call.
        /// </summary>
        private void setup_a_mock_on_fileService_to_return_false_on_exists_path(ref Mock<IFileService> fileService)
        {
            fileService = new Mock<IFileService>();
            fileService.Setup(serviceCallTo => serviceCallTo.FileExists(originalResource.Path)).Returns(false).Verifiable();
        }

        private void setup_a_mock_on_fileService_to_return_true_on_exists_path(ref Mock<IFileService> fileService)
        {
            fileService.Setup(callOn => callOn.FileExists(originalResource.Path)).Returns(true).Verifiable();
        }

        private void setup_a_mock_on_fileService_to_return_aMemoryStream(ref Mock<IFileService> fileService)
        {
            // The MemoryStream is created once, when the setup runs, so every GetStreamFor call
            // returns that same stream instance.
            fileService.Setup(onCallTo => onCallTo.GetStreamFor(originalResource.Path)).Returns
                (new MemoryStream(new byte[1])).Verifiable();
        }

        [TestMethod]
        public void should_return_the_correct_resource_from_the_repository()
        {
            Mock<IRepository> repository = new Mock<IRepository>();

            setup_a_mock_that_handles_load_for_resource_id(ref repository);
            // This calls the mock directly without any service, so the test checks only what the
            // load helper arranged.
            var actual = repository.Object.Load<Resource>(id);

            actual.should_not_be_null();
            actual.should_not_be_null();
            actual.Owner.should_be_equal_to("admin");
        }

        [TestMethod]
        public void should_return_null_if_no_items_are_found()
        {
            Mock<IRepository> repository = new Mock<IRepository>();

            setup_a_mock_that_returns_null(ref repository);

            var actual = repository.Object.Load<Resource>(id);

            actual.should_be_null();
        }

        private Resource when_the_resource_is_requested()
        {
            // Returns the fixture instance itself, so changes made through the result are visible
            // in originalResource.
            return originalResource;
        }

        private static Resource nothing_should_be_returned_by_the_resource() { return null; }

        [TestMethod]
        public void should_be_able_to_see_that_a_method_was_called()
        {
            Mock<IRepository> repository = new Mock<IRepository>();

            setup_a_mock_that_verifies_that_remove_is_called(ref repository);


            // The mock's Remove is called directly so that VerifyAll below sees the setup as
            // invoked.
            repository.Object.Remove(originalResource);

            repository.VerifyAll();
        }
    }
}
