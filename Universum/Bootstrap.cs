/*
 * Configures the global StructureMap container by adding seven registries and then the settings
 * read from StructureMap.config.xml, so that later ObjectFactory.GetInstance calls, such as the
 * duration lookup in the HTML helpers, can resolve their types.
 */
using StructureMap;
using Universum.Config;
using Universum.Infrastructure.Configuration;

namespace Universum {
    public static class Bootstrap
    {
        public static void BootstrapStructureMap()
        {
            ObjectFactory.Configure(configure =>
            {
                configure.AddRegistry<RepositoryRegistry>();
                configure.AddRegistry<SecurityRegistry>();
                configure.AddRegistry<ServicesRegistry>();
                configure.AddRegistry<BlogRegistry>();
                configure.AddRegistry<QuestionItRegistry>();
                configure.AddRegistry<ClassesRegistry>();
                configure.AddRegistry<FeedbackRegistry>();

                configure.AddConfigurationFromXmlFile("StructureMap.config.xml");
            });
        }
    }
}
