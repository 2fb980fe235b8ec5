/*
 * CRUD contract for ROLE records: list, get by int id, add, delete by long id, save.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface ITypeUserManagement
    {
        IEnumerable<ROLE> GetAll();
        ROLE GetById(int id);
        void Add(ROLE tUser);
        void Delete(long tUserId);
        void Save(ROLE tUser);
    }
}
