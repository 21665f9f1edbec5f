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
            // An unknown controller name is a page not found, not a request for a null type.
            if (controllerType == null) throw new System.Web.HttpException(404, "No controller is named " + controllerName);
            return ObjectFactory.GetInstance(controllerType) as IController;
        }
    }
}
