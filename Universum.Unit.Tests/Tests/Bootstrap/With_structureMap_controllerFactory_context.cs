/*
 * Constructing this context sets StructureMapControllerFactory as the factory on the process-wide
 * ControllerBuilder.Current, so the setting affects every later controller creation in the same
 * test run.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;

namespace Universum.Tests.Bootstrap
{
    public class With_structureMap_controllerFactory_context
    {
        public With_structureMap_controllerFactory_context()
        {
            ControllerBuilder.Current.SetControllerFactory(typeof(StructureMapControllerFactory));
        }
    }
}
