/*
 * Registers FeedbackServiceImpl with StructureMap as the default concrete type supplied whenever
 * an IFeedbackService is requested.
 */
using Universum.Infrastructure.Security;
using Universum.Model.Services.Classes;
using Universum.Model.Services.Feedbacks;
using Universum.Model.Services.MyClasses;
using StructureMap.Configuration.DSL;

namespace Universum.Infrastructure.Configuration
{
    public class FeedbackRegistry:Registry
    {
        public FeedbackRegistry()
        {
            ForRequestedType<IFeedbackService>().TheDefaultIsConcreteType<FeedbackServiceImpl>();
        }
    }
}
