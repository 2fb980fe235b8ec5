/*
 * Manages USER rows through a LINQ to SQL data context that lives as long as the instance, and
 * resolves role, department and program names by joining their tables with USERs. Besides the get,
 * add, delete and save calls, it checks whether an email is taken and fetches a user by email. It
 * also builds a user from separate field values and inserts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;
using System.Security.Cryptography;
using SPM.Entities;

namespace SPM.DAOs.Manager
{
    public class UserManagement : IUserManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();
        
        public string GetRoleNameByID(int roleID)
        {
            // The join with USERs means a name comes back only if some user has this role; a role
            // with no users, say ID 3, yields null, as does an unknown ID.
            string result = (from typeacount in ctx.ROLEs
                        join acount in ctx.USERs
                        on typeacount.ROLE_ID equals acount.ROLE_ID
                        where acount.ROLE_ID == roleID
                        select typeacount.ROLE_NAME).FirstOrDefault();
            return result;
        }

        public string GetDepartmentByID(int depID)
        {
            // Same join rule: null unless at least one user belongs to the department.
            string result = (from depart in ctx.DEPARTMENTs
                        join acount in ctx.USERs
                        on depart.DEPARTMENT_ID equals acount.DEPARTMENT_ID
                        where acount.DEPARTMENT_ID == depID
                        select depart.DEPARTMENT_NAME).FirstOrDefault();
            return result;
        }

        public string GetProgramByID(int proID)
        {
            string result= (from prog in ctx.PROGRAMs
                        join acount in ctx.USERs
                        on prog.PROGRAM_ID equals acount.PROGRAM_ID
                            where acount.PROGRAM_ID == proID
                        select prog.PROGRAM_NAME).FirstOrDefault();
            return result;
        }

        public IEnumerable<USER> GetAll()
        {
            return ctx.USERs.ToList();
        }

        public USER GetById(int id)
        {
            return ctx.USERs.SingleOrDefault(a => a.USER_ID == id);
        }

        public void Add(USER tUser)
        {
            ctx.USERs.InsertOnSubmit(tUser);
            ctx.SubmitChanges();
        }

        public void Delete(long userId)
        {
            var del = ctx.USERs.Single(u => u.USER_ID == userId);
            ctx.USERs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(USER tUser)
        {
            ctx.SubmitChanges();
        }

        public bool CheckEmail(string email)
        {
            var kq = false;
            var findUsers = GetAll().ToList();
            foreach (var user in findUsers)
            {
                var s = user.EMAIL.Trim();
                if (s.Equals(email))
                {
                    kq = true;
                    break;
                }
            }
            return kq;
        }

        public USER GetByEmail(string email)
        {
            // The comparison runs in the database; returns null when no user has the email and
            // throws when two do.
            return ctx.USERs.OrderBy(a => a.EMAIL).SingleOrDefault(a => a.EMAIL == email);
        }

        public void ImportUser(string fullName, DateTime? birthDay, string workPlace, string email, string phoneNumber, int departmentId,int roleId,int programId, string passWord)
        {
            USER temp = new USER();
            temp.FULL_NAME = fullName;
            temp.BIRTHDAY = birthDay;
            temp.WORK_PLACE = workPlace;
            temp.EMAIL = email;
            temp.PHONE_NUMBER = phoneNumber;
            temp.DEPARTMENT_ID = departmentId;
            temp.ROLE_ID = roleId;
            temp.PROGRAM_ID = programId;
            // The password is assigned exactly as passed in.
            temp.PASSWORD = passWord;
            ctx.USERs.InsertOnSubmit(temp);
            ctx.SubmitChanges();
        }
    }
}
