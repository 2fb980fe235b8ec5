/*
 * CRUD contract for PROJECT_TYPE records; lookups use an int id and Delete a long one.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IProjectTypeManagement
    {
        IEnumerable<PROJECT_TYPE> GetAll();
        PROJECT_TYPE GetById(int id);
        void Add(PROJECT_TYPE projectType);
        void Delete(long proId);
        void Save(PROJECT_TYPE projectType);
    }
}
