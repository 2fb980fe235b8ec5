/*
 * Seeds a department, role, program and project type, imports one user unless the email is already
 * registered, then adds three projects of that type and runs the duplication check of the first
 * project against the other two. Add fills in each row's generated ID, and later rows reference
 * those IDs, so every lookup record must be added before the user or project that points at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.Manager;
using SPM.Entities;

namespace SPM.Example
{
    class Program
    {
        static void Main()
        {
            var department = new DEPARTMENT { DEPARTMENT_NAME = "Information Technology" };
            new DepartmentManagement().Add(department);
            var role = new ROLE { ROLE_NAME = "Student" };
            new TypeUserManagement().Add(role);
            var program = new PROGRAM { PROGRAM_NAME = "Software Engineering" };
            new ProgramManagement().Add(program);

            var users = new UserManagement();
            // The email guard keeps a rerun from importing the same user twice; on a rerun
            // GetByEmail reads the existing row, which keeps its first run's department, role and
            // program IDs.
            if (!users.CheckEmail("an@spm.example"))
                users.ImportUser("Nguyen Van An", new DateTime(2001, 5, 20), "SPM", "an@spm.example", "0901234567",
                                 department.DEPARTMENT_ID, role.ROLE_ID, program.PROGRAM_ID, "secret");
            USER user = users.GetByEmail("an@spm.example");
            Console.WriteLine(user.FULL_NAME + ": " + users.GetRoleNameByID(user.ROLE_ID) + ", "
                              + users.GetDepartmentByID(user.DEPARTMENT_ID) + ", " + users.GetProgramByID(user.PROGRAM_ID));

            // A new type on every run limits GetProjectByIdAndType to the two projects added
            // below.
            var type = new PROJECT_TYPE { PROJECT_TYPE_NAME = "Graduation thesis" };
            new ProjectTypeManagement().Add(type);
            var projects = new ProjectManagement();
            PROJECT checkedProject = AddProject(projects, "Online library", user, type,
                "A system that lets students borrow and return library books online and track their due dates.");
            AddProject(projects, "Library loans", user, type,
                "A system that lets students borrow library books online and track the due dates of their loans.");
            AddProject(projects, "Night racer", user, type,
                "A mobile game in which players race cars through city streets at night.");
            // Status 1 is the value GetAllProjectPublish lists, as the tests also expect.
            projects.EditStatus(checkedProject.PROJECT_ID, 1);
            Console.WriteLine("Published: " + string.Join(", ", projects.GetAllProjectPublish().Select(p => p.PROJECT_NAME)));

            List<PROJECT> others = projects.GetProjectByIdAndType(checkedProject.PROJECT_ID, type.PROJECT_TYPE_ID).ToList();
            // Check writes into these caller-owned arrays, so each one is sized to the number of
            // other projects.
            var content = new string[others.Count];
            var percent = new string[others.Count];
            var result = new PROJECT[others.Count];
            projects.Check(checkedProject.PROJECT_ID, content, percent, checkedProject, others, result, others.Count);
            Console.WriteLine("Duplication of " + checkedProject.PROJECT_NAME + ":");
            for (int i = 0; i < others.Count; i++)
                Console.WriteLine(result[i].PROJECT_NAME + ": " + percent[i]);
        }

        /// <summary>
        /// Add assigns PROJECT_ID to this instance, so the returned project carries the ID the
        /// caller needs.
        /// </summary>
        static PROJECT AddProject(ProjectManagement projects, string name, USER user, PROJECT_TYPE type, string projectAbstract)
        {
            var project = new PROJECT { PROJECT_NAME = name, PROJECT_ABSTRACT = projectAbstract,
                                        USER_ID = user.USER_ID, PROJECT_TYPE_ID = type.PROJECT_TYPE_ID };
            projects.Add(project);
            return project;
        }
    }
}
