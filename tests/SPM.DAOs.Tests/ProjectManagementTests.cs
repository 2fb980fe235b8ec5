using System.Linq;
using SPM.DAOs.Manager;
using SPM.Entities;
using Xunit;

namespace SPM.DAOs.Tests
{
    public class ProjectManagementTests
    {
        private readonly ProjectManagement manager = new ProjectManagement();

        private PROJECT Add(string name, string projectAbstract = "", int type = 0)
        {
            var project = new PROJECT { PROJECT_NAME = name, PROJECT_ABSTRACT = projectAbstract, PROJECT_TYPE_ID = type };
            manager.Add(project);
            return project;
        }

        [Fact]
        public void Publishing()
        {
            var published = Add("Published");
            var unpublished = Add("Unpublished");
            manager.EditStatus(published.PROJECT_ID, 1);

            var publishedIds = new ProjectManagement().GetAllProjectPublish().Select(p => p.PROJECT_ID).ToList();
            var unpublishedIds = new ProjectManagement().GetAllProjectUnPublish().Select(p => p.PROJECT_ID).ToList();
            Assert.Contains(published.PROJECT_ID, publishedIds);
            Assert.DoesNotContain(unpublished.PROJECT_ID, publishedIds);
            Assert.Contains(unpublished.PROJECT_ID, unpublishedIds);
            Assert.DoesNotContain(published.PROJECT_ID, unpublishedIds);
        }
    }
}
