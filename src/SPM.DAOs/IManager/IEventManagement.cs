/*
 * Contract for listing, finding, adding, deleting and saving EVENT records in the data layer.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IEventManagement
    {
        IEnumerable<EVENT> GetAll();
        EVENT GetById(int id);
        void Add(EVENT eventOfSystem);
        void Delete(long eventId);
        void Save(EVENT eventOfSystem);
    }
}
