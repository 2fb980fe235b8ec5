/*
 * User data-access contract: CRUD plus lookup by email, an email check returning bool, name
 * lookups for role, department and program ids, and ImportUser, which takes a user's fields one by
 * one with an optional birth date.
 */
using System;
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IUserManagement
    {
        IEnumerable<USER> GetAll();
        USER GetById(int id);
        void ImportUser(string fullName, DateTime? birthDay, string workPlace, string email, string phoneNumber, int departmentId, int roleId, int programId, string passWord);
        void Add(USER user);
        void Delete(long userId);
        void Save(USER user);
        bool CheckEmail(string email);
        string GetRoleNameByID(int roleID);
        string GetDepartmentByID(int depID);
        string GetProgramByID(int proID);
        USER GetByEmail(string email);
    }
}
