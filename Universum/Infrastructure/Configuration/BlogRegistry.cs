/*
 * StructureMap registry that maps each blog service interface to its implementation. Only the
 * article indexing service is given an explicit cache scope.
 */
using StructureMap.Attributes;
using StructureMap.Configuration.DSL;
using Universum.Model.Services.Blog;
using Universum.Model.Services.Indexing;

namespace Universum.Infrastructure.Configuration
{
    public class BlogRegistry : Registry
    {
        public BlogRegistry()
        {
            ForRequestedType<IBlogService>().
                TheDefaultIsConcreteType<BlogServiceImpl>();

            ForRequestedType<IBlogArticleService>().
                TheDefaultIsConcreteType<BlogArticleServiceImpl>();

            // In StructureMap, PerRequest means one container resolution, so services built in the
            // same resolution share this indexer.
            ForRequestedType<IBlogArticleIndexingService>().
                TheDefaultIsConcreteType<BlogArticleIndexingServiceImpl>().
                CacheBy(InstanceScope.PerRequest);
        }
    }
}
