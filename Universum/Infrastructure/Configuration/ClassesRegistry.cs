/*
 * StructureMap registry binding each class-related service interface to its Impl type, from
 * classes and page groups to sign-ups and submissions. A request for an interface builds that type
 * and fills its constructor from the container.
 */
using StructureMap.Attributes;
using StructureMap.Configuration.DSL;
using Universum.Model.Services.Classes;
using Universum.Model.Services.Indexing;
using Universum.Model.Services.MyClasses;

namespace Universum.Infrastructure.Configuration
{
    public class ClassesRegistry : Registry
    {
        public ClassesRegistry()
        {
            ForRequestedType<IClassesService>().
                TheDefaultIsConcreteType<ClassesServiceImpl>();

            ForRequestedType<IPageGroupService>().
                TheDefaultIsConcreteType<PageGroupServiceImpl>();

            ForRequestedType<IPageArticleService>().
                TheDefaultIsConcreteType<PageArticleServiceImpl>();

            ForRequestedType<ILabWorkArticleService>().
                TheDefaultIsConcreteType<LabWorkArticleServiceImpl>();

            ForRequestedType<ISignupService>().
                TheDefaultIsConcreteType<SignupServiceImpl>();

            ForRequestedType<ISubmissionService>().
                TheDefaultIsConcreteType<SubmissionServiceImpl>();

            // Only the indexing service gets an explicit PerRequest scope, so services built in
            // one container resolution, such as the page article service, share a single indexer
            // instance.
            ForRequestedType<ITeacherArticleIndexingService>().
                TheDefaultIsConcreteType<TeacherArticleIndexingServiceImpl>().
                CacheBy(InstanceScope.PerRequest);
        }
    }
}
