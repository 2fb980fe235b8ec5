/*
 * CRUD contract for TYPEEVENT records, with int ids for lookup and long ids for deletion.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IEventTypeManagement
    {
        IEnumerable<TYPEEVENT> GetAll();
        TYPEEVENT GetById(int id);
        void Add(TYPEEVENT tEvent);
        void Delete(long tEventId);
        void Save(TYPEEVENT tEvent);
    }
}
