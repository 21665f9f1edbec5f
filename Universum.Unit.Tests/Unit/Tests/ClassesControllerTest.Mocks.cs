/*
 * Builds mocked page group and page article services for the controller tests from the test's
 * classId, pageGroups and pageArticles fields, keeping each mock in a field so tests can verify
 * calls on it later.
 */
using System;
using System.Linq;
using Moq;
using Universum.Model.Services.Classes;

namespace Universum.Unit.Tests
{
    public partial class ClassesControllerTest
    {
        private IPageGroupService GetMockedPageGroupService()
        {
            _MockPageGroupService = new Mock<IPageGroupService>();
            // pageGroups[0] is read at setup time, so pageGroups must already hold at least one
            // group here.
            _MockPageGroupService.Setup(service => service.GetUncategorizedPageGroupByClassId(classId)).Returns(pageGroups[0]);
            _MockPageGroupService.Setup(service => service.GetPageGroupsByClassId(classId)).Returns(pageGroups);

            return _MockPageGroupService.Object;
        }

        private IPageArticleService GetMockedPageArticleService()
        {
            _MockPageArticleService = new Mock<IPageArticleService>();
            // Any page group ID is accepted; pageArticles is filtered on each call, so an unknown
            // ID gives an empty list and later changes to the field are seen.
            _MockPageArticleService.Setup(service => service.GetArticlesByPageGroupId(It.IsAny<Guid>()))
                .Returns((Guid pageGroupId) => pageArticles.Where(it => it.PageGroupId == pageGroupId).ToList());

            return _MockPageArticleService.Object;
        }
    }
}
