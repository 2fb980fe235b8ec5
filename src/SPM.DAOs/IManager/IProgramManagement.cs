/*
 * Contract for CRUD access to PROGRAM records: list all, get by int id, add, delete by long id,
 * save.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IProgramManagement
    {
        IEnumerable<PROGRAM> GetAll();
        PROGRAM GetById(int id);
        void Add(PROGRAM program);
        void Delete(long programId);
        void Save(PROGRAM program);
    }
}
