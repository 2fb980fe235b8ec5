/*
 * Tests ProjectManagement against the database: the basic row cycle, name lookups for a project's
 * related rows, name search, listing other projects of a type, the duplication check and
 * publishing. The tests share one database, so each creates its own project type or a GUID-based
 * name to keep other tests' rows out of its asserts. The Check helper shows the call the
 * duplication check needs: gather the other projects first, then pass arrays sized to their count
 * for Check to fill.
 */
using System;
using System.Data.Linq;
using System.Linq;
using SPM.DAOs.Manager;
using SPM.Entities;
using Xunit;

namespace SPM.DAOs.Tests
{
    public class ProjectManagementTests
    {
        private readonly ProjectManagement manager = new ProjectManagement();

        /// <summary>
        /// A fresh type on each call gives a test a type that no other test's projects use.
        /// </summary>
        private static int NewType()
        {
            var type = new PROJECT_TYPE { PROJECT_TYPE_NAME = "Thesis" };
            new ProjectTypeManagement().Add(type);
            return type.PROJECT_TYPE_ID;
        }

        /// <summary>
        /// Without a type argument the project gets PROJECT_TYPE_ID 0 and an empty abstract.
        /// </summary>
        private PROJECT Add(string name, string projectAbstract = "", int type = 0)
        {
            var project = new PROJECT { PROJECT_NAME = name, PROJECT_ABSTRACT = projectAbstract, PROJECT_TYPE_ID = type };
            manager.Add(project);
            return project;
        }

        // Checks the project against the others of its type, as a caller does.
        private PROJECT[] Check(PROJECT project, int type, out string[] percent)
        {
            // The comparison set is every other project of the type; the checked project itself is
            // left out.
            var others = manager.GetProjectByIdAndType(project.PROJECT_ID, type).ToList();
            var result = new PROJECT[others.Count];
            percent = new string[others.Count];
            // result and percent are filled in place, in the order the asserts below read them;
            // the content array is thrown away.
            manager.Check(project.PROJECT_ID, new string[others.Count], percent, project, others, result, others.Count);
            return result;
        }

        [Fact]
        public void Projects()
        {
            var project = Add("Campus map");
            Assert.Contains(project, manager.GetAll());
            manager.GetById(project.PROJECT_ID).PROJECT_NAME = "Campus guide";
            manager.Save(project);
            Assert.Equal("Campus guide", new ProjectManagement().GetById(project.PROJECT_ID).PROJECT_NAME);
            // A newly added project starts with PUBLISHED_STATUS 0.
            Assert.Equal(0, new ProjectManagement().GetById(project.PROJECT_ID).PUBLISHED_STATUS);
            manager.Delete(project.PROJECT_ID);
            Assert.Null(new ProjectManagement().GetById(project.PROJECT_ID));
        }

        [Fact]
        public void ProjectNames()
        {
            var user = new USER { FULL_NAME = "Dang Khoa", PHONE_NUMBER = "0933111222", EMAIL = Guid.NewGuid() + "@spm.test" };
            new UserManagement().Add(user);
            var status = new STATUS { STATUS_NAME = "In progress" };
            // The STATUS row is inserted directly through the data context; SubmitChanges fills in
            // its STATUS_ID so the project below can reference it.
            using (var ctx = new SPMDataClassDataContext())
            {
                ctx.STATUS.InsertOnSubmit(status);
                ctx.SubmitChanges();
            }
            var deadline = new DEADLINE { DESCRIPTION = "Defence" };
            new DeadlineManagement().Add(deadline);
            var type = NewType();
            manager.Add(new PROJECT { PROJECT_NAME = "Timetable", USER_ID = user.USER_ID, STATUS_ID = status.STATUS_ID,
                                      PROJECT_TYPE_ID = type, DEADLINE_ID = deadline.DEADLINE_ID });

            Assert.Equal("Dang Khoa", manager.GetFullNameByID(user.USER_ID));
            Assert.Equal("0933111222", manager.GetPhoneByUserID(user.USER_ID));
            Assert.Equal("In progress", manager.GetStatusByID(status.STATUS_ID));
            Assert.Equal("Thesis", manager.GetProjectTypeByID(type));
            Assert.Equal("Defence", manager.GetDescriptionDeadlineByID(deadline.DEADLINE_ID));
        }

        [Fact]
        public void FindByName()
        {
            // The GUID key makes the name unique across the shared database, so Single fails if
            // Find returns anything but the one matching project.
            string key = Guid.NewGuid().ToString("N");
            var found = Add("Chat " + key);
            Add("Chat " + Guid.NewGuid().ToString("N"));
            // Searching for only the key finds "Chat " plus the key, so Find matches part of a
            // name.
            Assert.Equal(found.PROJECT_ID, manager.Find(key).Single().PROJECT_ID);
        }

        [Fact]
        public void FindRules()
        {
            string key = Guid.NewGuid().ToString("N");
            var project = Add("Quiz " + key);
            var other = Add("Poll");
            // The search ignores case: an upper-case query still finds the mixed-case name.
            Assert.Equal(project.PROJECT_ID, manager.Find("QUIZ " + key.ToUpper()).Single().PROJECT_ID);

            // A null search returns every project rather than none.
            var all = manager.Find(null).Select(p => p.PROJECT_ID).ToList();
            Assert.Contains(project.PROJECT_ID, all);
            Assert.Contains(other.PROJECT_ID, all);
        }

        [Fact]
        public void OtherProjectsOfAType()
        {
            int type = NewType();
            var project = Add("Forum", "", type);
            var same = Add("Blog", "", type);
            Add("Shop", "", NewType());
            // Only the same-type project comes back; both the checked project and the project of
            // another type are left out.
            Assert.Equal(new[] { same.PROJECT_ID }, manager.GetProjectByIdAndType(project.PROJECT_ID, type).Select(p => p.PROJECT_ID));
        }

        [Fact]
        public void DuplicationCheck()
        {
            int type = NewType();
            const string text = "Students borrow library books online";
            var project = Add("Library", text, type);
            var far = Add("Racing", "Players race cars through streets at night", type);
            var identical = Add("Loans", text, type);

            string[] percent;
            var result = Check(project, type, out percent);

            // Results run from most to least similar, so the identical abstract comes first and
            // the unrelated one second.
            Assert.Equal(new[] { identical.PROJECT_ID, far.PROJECT_ID }, result.Select(p => p.PROJECT_ID));
            // Each percent entry is a markup fragment whose color follows the score, and a full
            // match is shown in red.
            Assert.Contains("color:red'>Duplication: 100% ", percent[0]);
            // Running the check marks the checked project by setting CHECKED to 1.
            Assert.Equal(1, new ProjectManagement().GetById(project.PROJECT_ID).CHECKED);
        }

        [Fact]
        public void DuplicationRules()
        {
            int type = NewType();
            var project = Add("Library", "Students borrow library books online", type);
            var empty = Add("Untitled", "", type);
            var unlike = Add("Music", "Synthesizer music/games/art", type);
            var middle = Add("Books", "Students sell used textbooks", type);

            string[] percent;
            var result = Check(project, type, out percent);

            // Scores again run downward, from 57.14 to 14.29, and the project with an empty
            // abstract is kept out of the results.
            Assert.Equal(new[] { middle.PROJECT_ID, unlike.PROJECT_ID }, result.Take(2).Select(p => p.PROJECT_ID));
            Assert.DoesNotContain(empty, result);
            // Lower scores get orange and then green markup.
            Assert.Contains("color:orange'>Duplication: 57.14% ", percent[0]);
            Assert.Contains("color:green'>Duplication: 14.29% ", percent[1]);

            // Each scored pair is stored in CHECK_DUPLICATIONs under the checked and the compared
            // project IDs, with the same two-decimal percentage shown in the text. The
            // empty-abstract project gets no row, hence a count of 2.
            var rows = new SPMDataClassDataContext().CHECK_DUPLICATIONs.Where(c => c.PROJECT1_ID == project.PROJECT_ID)
                                                                         .ToDictionary(c => c.PROJECT2_ID, c => c.PERCENT);
            Assert.Equal(2, rows.Count);
            Assert.Equal(57.14m, rows[middle.PROJECT_ID]);
            Assert.Equal(14.29m, rows[unlike.PROJECT_ID]);
        }

        [Fact]
        public void Publishing()
        {
            var published = Add("Published");
            var unpublished = Add("Unpublished");
            manager.EditStatus(published.PROJECT_ID, 1);

            // A status change on a project that another user has changed since must not pass as saved.
            var stale = new ProjectManagement();
            // stale loads the row before manager saves a change to it, so stale's copy is out of
            // date and its EditStatus must raise LINQ to SQL's ChangeConflictException instead of
            // overwriting.
            stale.GetById(unpublished.PROJECT_ID);
            manager.GetById(unpublished.PROJECT_ID).PROJECT_NAME = "Draft";
            manager.Save(unpublished);
            Assert.ThrowsAny<ChangeConflictException>(() => stale.EditStatus(unpublished.PROJECT_ID, 1));

            // The publish and unpublish lists split projects by status, so each project appears in
            // exactly one of them.
            var publishedIds = new ProjectManagement().GetAllProjectPublish().Select(p => p.PROJECT_ID).ToList();
            var unpublishedIds = new ProjectManagement().GetAllProjectUnPublish().Select(p => p.PROJECT_ID).ToList();
            Assert.Contains(published.PROJECT_ID, publishedIds);
            Assert.DoesNotContain(unpublished.PROJECT_ID, publishedIds);
            Assert.Contains(unpublished.PROJECT_ID, unpublishedIds);
            Assert.DoesNotContain(published.PROJECT_ID, unpublishedIds);
        }
    }
}
