/*
 * Contract for listing all MENTOR records and finding, adding, deleting and saving one by id.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IMentorManagement
    {
        IEnumerable<MENTOR> GetAll();
        MENTOR GetById(int id);
        void Add(MENTOR mentor);
        void Delete(long mId);
        void Save(MENTOR mentor);
    }
}
