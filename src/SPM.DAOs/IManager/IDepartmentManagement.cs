/*
 * Data-access contract for DEPARTMENT records; lookups take an int id while Delete takes a long.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IDepartmentManagement
    {
        IEnumerable<DEPARTMENT> GetAll();
        DEPARTMENT GetById(int id);
        void Add(DEPARTMENT department);
        void Delete(long departmentId);
        void Save(DEPARTMENT department);
    }
}
