using System.Linq;
using SPM.DAOs.Manager;
using SPM.Entities;
using Xunit;

namespace SPM.DAOs.Tests
{
    public class ManagementTests
    {
        [Fact]
        public void Departments()
        {
            var manager = new DepartmentManagement();
            var it = new DEPARTMENT { DEPARTMENT_NAME = "Informatics" };
            var other = new DEPARTMENT { DEPARTMENT_NAME = "Physics" };
            manager.Add(it);
            manager.Add(other);
            Assert.NotEqual(it.DEPARTMENT_ID, other.DEPARTMENT_ID);
            Assert.Contains(manager.GetAll(), d => d.DEPARTMENT_ID == other.DEPARTMENT_ID && d.DEPARTMENT_NAME == "Physics");

            var read = manager.GetById(it.DEPARTMENT_ID);
            read.DEPARTMENT_NAME = "Information Technology";
            manager.Save(read);
            Assert.Equal("Information Technology", new DepartmentManagement().GetById(it.DEPARTMENT_ID).DEPARTMENT_NAME);

            manager.Delete(it.DEPARTMENT_ID);
            Assert.Null(new DepartmentManagement().GetById(it.DEPARTMENT_ID));
        }

        [Fact]
        public void Mentors()
        {
            var project = new PROJECT { PROJECT_NAME = "Mentored" };
            new ProjectManagement().Add(project);
            var manager = new MentorManagement();
            manager.Add(new MENTOR { PROJECT_ID = project.PROJECT_ID });
            Assert.Contains(manager.GetAll(), m => m.PROJECT_ID == project.PROJECT_ID);

            manager.Save(manager.GetById(project.PROJECT_ID));
            manager.Delete(project.PROJECT_ID);
            Assert.Null(new MentorManagement().GetById(project.PROJECT_ID));
        }
    }
}
