/*
 * Data-access contract for DEADLINE records: list, lookup by int id, add, delete by long id and
 * save.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IDeadlineManagement
    {
        IEnumerable<DEADLINE> GetAll();
        DEADLINE GetById(int deadlineId);
        void Add(DEADLINE deadline);
        void Delete(long deadlineId);
        void Save(DEADLINE deadline);
    }
}
