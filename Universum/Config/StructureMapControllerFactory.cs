using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using StructureMap;

namespace Universum.Config
{
	public class StructureMapControllerFactory : DefaultControllerFactory
	{
		public override IController CreateController(RequestContext context, string controllerName)
		{
			Type type = GetControllerType(context, controllerName);
			if (type == null)
			{
				// No controller type matches the name: the page is not found.
				throw new HttpException(404, "No controller is named " + controllerName);
			}

			// Controllers are built by StructureMap so their constructor dependencies get
			// injected.
			return ObjectFactory.GetInstance(type) as IController;
		}
	}
}
