/*
 * Resolves an account controller through the bootstrapped StructureMap container and checks that
 * its forms-authentication and membership dependencies were injected with the expected concrete
 * types.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Controllers;
using Universum.Infrastructure.Security;
using StructureMap;
using Universum.Integration.Tests.Bootstrap;

namespace Universum.Integration.Tests.Controllers {
    [TestClass]
    public class AccountControllerTests : With_structuremap_bootstrap_context {

        [TestMethod, DeploymentItem(@"D:\_2009_\Universum\trunk\Proiect\Tests\Integration\Universum.Integration.Tests\StructureMap.config.xml")]
        public void should_inject_default_services() {
            var controller = ObjectFactory.GetInstance<AccountController>();

            // The null check comes first so that a missing dependency is reported as such rather
            // than as a type mismatch.
            controller.FormsAuth.should_not_be_null();
            controller.FormsAuth.should_be_of_type<FormsAuthenticationService>();

            controller.MembershipService.should_not_be_null();
            controller.MembershipService.should_be_of_type<UserMembershipService>();
        }
    }

}
