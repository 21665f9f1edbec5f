/*
 * Each time an instance of this context is constructed, it makes MVC build controllers through the
 * StructureMap factory.
 */
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;

namespace Universum.Integration.Tests.Bootstrap {

    public class With_structureMap_controllerFactory_context {
        public With_structureMap_controllerFactory_context() {
            ControllerBuilder.Current.SetControllerFactory(typeof(StructureMapControllerFactory));
        }
    }
}
