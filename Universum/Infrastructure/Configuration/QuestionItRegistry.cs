/*
 * StructureMap registry for the question feature, binding the question, duration and
 * question-indexing service interfaces to their concrete implementations so that consumers can
 * resolve the interfaces from the container.
 */
using StructureMap.Attributes;
using StructureMap.Configuration.DSL;
using Universum.Model.Services;
using Universum.Model.Services.Indexing;
using Universum.Model.Services.QuestionIt;

namespace Universum.Infrastructure.Configuration
{
    public class QuestionItRegistry : Registry
    {
        public QuestionItRegistry()
        {
            ForRequestedType<IQuestionService>().
                TheDefaultIsConcreteType<QuestionServiceImpl>();

            ForRequestedType<IDurationService>().
                TheDefaultIsConcreteType<DurationServiceImpl>();

            // Only this binding sets a scope explicitly; the other two use the container's
            // default.
            ForRequestedType<IQuestionIndexingService>().
                TheDefaultIsConcreteType<QuestionIndexingServiceImpl>().
                CacheBy(InstanceScope.PerRequest);
        }
    }
}
