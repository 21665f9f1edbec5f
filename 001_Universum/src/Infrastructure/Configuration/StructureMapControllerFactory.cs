using System.Web.Mvc;
using System.Web.Routing;
using StructureMap;
using System.Web.Security;

namespace Universum.Infrastructure.Configuration
{
    public class StructureMapControllerFactory : DefaultControllerFactory
    {
        public override IController CreateController(RequestContext context, string controllerName)

{
            var controllerType = base.GetControllerType(context, controllerName);
            // An unknown controller name yields null instead of asking the container for a null
            // type.
            if (controllerType == null) return null;
            return ObjectFactory.GetInstance(controllerType) as IController;
        }
    }
}
