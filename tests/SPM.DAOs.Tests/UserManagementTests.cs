/*
 * Tests UserManagement against the database: the row cycle, how ImportUser maps its arguments to
 * columns, email lookups, and the name lookups for role, department and program. Each user gets a
 * GUID-based email, so a lookup by address can only hit the row that test added.
 */
using System;
using SPM.DAOs.Manager;
using SPM.Entities;
using Xunit;

namespace SPM.DAOs.Tests
{
    public class UserManagementTests
    {
        private readonly UserManagement manager = new UserManagement();

        private static string NewEmail()
        {
            return Guid.NewGuid() + "@spm.test";
        }

        [Fact]
        public void Users()
        {
            var user = new USER { FULL_NAME = "Tran Thi Binh", EMAIL = NewEmail() };
            manager.Add(user);
            Assert.Contains(user, manager.GetAll());
            manager.GetById(user.USER_ID).FULL_NAME = "Tran Thi Bich";
            manager.Save(user);
            Assert.Equal("Tran Thi Bich", new UserManagement().GetById(user.USER_ID).FULL_NAME);
            manager.Delete(user.USER_ID);
            Assert.Null(new UserManagement().GetById(user.USER_ID));
        }

        [Fact]
        public void ImportUser()
        {
            string email = NewEmail();
            // Arguments go in as name, birthday, workplace, email, phone, department, role,
            // program and password. The distinct IDs 3, 2 and 1 let the assert catch any two of
            // the last three being swapped.
            manager.ImportUser("Le Van Cuong", new DateTime(2000, 2, 29), "Hanoi", email, "0912345678", 3, 2, 1, "secret");

            USER user = new UserManagement().GetByEmail(email);
            Assert.Equal("Le Van Cuong", user.FULL_NAME);
            Assert.Equal(new DateTime(2000, 2, 29), user.BIRTHDAY);
            Assert.Equal("Hanoi", user.WORK_PLACE);
            Assert.Equal("0912345678", user.PHONE_NUMBER);
            Assert.Equal(new[] { 3, 2, 1 }, new[] { user.DEPARTMENT_ID, user.ROLE_ID, user.PROGRAM_ID });
            Assert.Equal("secret", user.PASSWORD);
        }

        [Fact]
        public void UsersByEmail()
        {
            var user = new USER { FULL_NAME = "Pham Duc", EMAIL = NewEmail() };
            manager.Add(user);
            Assert.True(new UserManagement().CheckEmail(user.EMAIL));
            Assert.Equal(user.USER_ID, new UserManagement().GetByEmail(user.EMAIL).USER_ID);
        }

        [Fact]
        public void EmailRules()
        {
            string email = NewEmail();
            // The stored address has trailing spaces, yet CheckEmail is expected to match the
            // plain address.
            manager.Add(new USER { FULL_NAME = "Hoang Yen", EMAIL = email + "   " });
            Assert.True(manager.CheckEmail(email));

            string unknown = NewEmail();
            // An unknown address yields false from CheckEmail and null from GetByEmail rather than
            // an exception.
            Assert.False(manager.CheckEmail(unknown));
            Assert.Null(manager.GetByEmail(unknown));
        }

        [Fact]
        public void RoleDepartmentAndProgramNames()
        {
            var role = new ROLE { ROLE_NAME = "Student" };
            new TypeUserManagement().Add(role);
            var department = new DEPARTMENT { DEPARTMENT_NAME = "Mathematics" };
            new DepartmentManagement().Add(department);
            var program = new PROGRAM { PROGRAM_NAME = "Applied Mathematics" };
            new ProgramManagement().Add(program);
            // The birthday may be null. The role, department and program are added first so the
            // name lookups have rows to find.
            manager.ImportUser("Vo Minh", null, "Hue", NewEmail(), "0987654321",
                               department.DEPARTMENT_ID, role.ROLE_ID, program.PROGRAM_ID, "secret");

            Assert.Equal("Student", manager.GetRoleNameByID(role.ROLE_ID));
            Assert.Equal("Mathematics", manager.GetDepartmentByID(department.DEPARTMENT_ID));
            Assert.Equal("Applied Mathematics", manager.GetProgramByID(program.PROGRAM_ID));
        }
    }
}
