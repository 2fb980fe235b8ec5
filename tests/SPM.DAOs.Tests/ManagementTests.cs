/*
 * Exercises the add, read, update and delete cycle of each manager against the database. A test
 * adds a row through one manager, edits the object that manager hands back, saves it and rereads
 * it through a fresh manager. That assert passes only when the change reached the database, not
 * just the first manager's cached object. Deleting the row and then getting null through another
 * fresh manager confirms the row is gone.
 */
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
            // Add fills in the generated DEPARTMENT_ID, so two added rows must get distinct IDs.
            Assert.NotEqual(it.DEPARTMENT_ID, other.DEPARTMENT_ID);
            Assert.Contains(manager.GetAll(), d => d.DEPARTMENT_ID == other.DEPARTMENT_ID && d.DEPARTMENT_NAME == "Physics");

            var read = manager.GetById(it.DEPARTMENT_ID);
            read.DEPARTMENT_NAME = "Information Technology";
            // Save is given the entity that this same manager returned from GetById, so the edited
            // name is written through the context that loaded it.
            manager.Save(read);
            Assert.Equal("Information Technology", new DepartmentManagement().GetById(it.DEPARTMENT_ID).DEPARTMENT_NAME);

            manager.Delete(it.DEPARTMENT_ID);
            Assert.Null(new DepartmentManagement().GetById(it.DEPARTMENT_ID));
        }

        [Fact]
        public void Programs()
        {
            var manager = new ProgramManagement();
            var program = new PROGRAM { PROGRAM_NAME = "Networks" };
            manager.Add(program);
            // The test expects GetAll from the same manager to yield the very instance passed to
            // Add.
            Assert.Contains(program, manager.GetAll());
            // The name is changed on the object GetById returns, yet program is the one saved; the
            // test relies on both being the same tracked instance.
            manager.GetById(program.PROGRAM_ID).PROGRAM_NAME = "Computer Networks";
            manager.Save(program);
            Assert.Equal("Computer Networks", new ProgramManagement().GetById(program.PROGRAM_ID).PROGRAM_NAME);
            manager.Delete(program.PROGRAM_ID);
            Assert.Null(new ProgramManagement().GetById(program.PROGRAM_ID));
        }

        [Fact]
        public void ProjectTypes()
        {
            var manager = new ProjectTypeManagement();
            var type = new PROJECT_TYPE { PROJECT_TYPE_NAME = "Essay" };
            manager.Add(type);
            Assert.Contains(type, manager.GetAll());
            manager.GetById(type.PROJECT_TYPE_ID).PROJECT_TYPE_NAME = "Thesis";
            manager.Save(type);
            Assert.Equal("Thesis", new ProjectTypeManagement().GetById(type.PROJECT_TYPE_ID).PROJECT_TYPE_NAME);
            manager.Delete(type.PROJECT_TYPE_ID);
            Assert.Null(new ProjectTypeManagement().GetById(type.PROJECT_TYPE_ID));
        }

        [Fact]
        public void Deadlines()
        {
            var manager = new DeadlineManagement();
            var deadline = new DEADLINE { DESCRIPTION = "Proposal" };
            manager.Add(deadline);
            Assert.Contains(deadline, manager.GetAll());
            manager.GetById(deadline.DEADLINE_ID).DESCRIPTION = "Final report";
            manager.Save(deadline);
            Assert.Equal("Final report", new DeadlineManagement().GetById(deadline.DEADLINE_ID).DESCRIPTION);
            manager.Delete(deadline.DEADLINE_ID);
            Assert.Null(new DeadlineManagement().GetById(deadline.DEADLINE_ID));
        }

        [Fact]
        public void Roles()
        {
            var manager = new TypeUserManagement();
            var role = new ROLE { ROLE_NAME = "Lecturer" };
            manager.Add(role);
            Assert.Contains(role, manager.GetAll());
            manager.GetById(role.ROLE_ID).ROLE_NAME = "Mentor";
            manager.Save(role);

            // A TypeUserManager works on the same ROLE rows. It reads the name saved through
            // TypeUserManagement, and the rows it adds or deletes show up through a fresh
            // TypeUserManagement.
            var older = new TypeUserManager();
            Assert.Equal("Mentor", older.GetById(role.ROLE_ID).ROLE_NAME);
            var other = new ROLE { ROLE_NAME = "Student" };
            older.Add(other);
            Assert.Contains(new TypeUserManagement().GetAll(), r => r.ROLE_ID == other.ROLE_ID);
            older.Delete(role.ROLE_ID);
            Assert.Null(new TypeUserManagement().GetById(role.ROLE_ID));
        }

        [Fact]
        public void Events()
        {
            var manager = new EventManagement();
            // The row is added with no fields set, so saving the unchanged row read back only
            // checks that Save accepts it.
            var row = new EVENT();
            manager.Add(row);
            Assert.Contains(row, manager.GetAll());
            manager.Save(manager.GetById(row.EVENT_ID));
            manager.Delete(row.EVENT_ID);
            Assert.Null(new EventManagement().GetById(row.EVENT_ID));
        }

        [Fact]
        public void EventTypes()
        {
            var manager = new EventTypeManagement();
            // As with events, only the row cycle is checked, keyed by TYPE_ID.
            var row = new TYPEEVENT();
            manager.Add(row);
            Assert.Contains(row, manager.GetAll());
            manager.Save(manager.GetById(row.TYPE_ID));
            manager.Delete(row.TYPE_ID);
            Assert.Null(new EventTypeManagement().GetById(row.TYPE_ID));
        }

        [Fact]
        public void Reports()
        {
            var manager = new ReportManagement();
            var row = new REPORT();
            manager.Add(row);
            Assert.Contains(row, manager.GetAll());
            manager.Save(manager.GetById(row.REPORT_ID));
            manager.Delete(row.REPORT_ID);
            Assert.Null(new ReportManagement().GetById(row.REPORT_ID));
        }

        [Fact]
        public void Milestones()
        {
            var manager = new MilestonesManagement();
            var row = new MILESTONE();
            manager.Add(row);
            Assert.Contains(row, manager.GetAll());
            manager.Save(manager.GetById(row.MILESTONE_ID));
            manager.Delete(row.MILESTONE_ID);
            Assert.Null(new MilestonesManagement().GetById(row.MILESTONE_ID));
        }

        [Fact]
        public void MailReminderDays()
        {
            var manager = new MilestonesManagement();
            // Reminder-day rows go through MilestonesManagement's own set-day methods, in the same
            // add, list, save and delete cycle.
            var row = new SETDAYSENDMAIL();
            manager.AddDay(row);
            Assert.Contains(row, manager.GetAllSetDaySendMail());
            manager.SaveSetDay(manager.GetByIdSetDaySendMail(row.SET_DAY_ID));
            manager.DeleteSetDay(row.SET_DAY_ID);
            Assert.Null(new MilestonesManagement().GetByIdSetDaySendMail(row.SET_DAY_ID));
        }

        [Fact]
        public void Mentors()
        {
            // The mentor row points at a newly added project. GetById, Save and Delete below are
            // keyed by that PROJECT_ID rather than by a mentor ID.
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
