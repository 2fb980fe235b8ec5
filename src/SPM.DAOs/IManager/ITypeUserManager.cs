/*
 * Declares the operations for listing, fetching by id, adding, deleting and saving ROLE records.
 */
using SPM.Entities;
using System.Collections.Generic;

namespace SPM.DAOs.IManager
{
    public interface ITypeUserManager
    {
        IEnumerable<ROLE> GetAll();
        ROLE GetById(int id);
        void Add(ROLE tUser);
        void Delete(long tUserId);
        void Save(ROLE tUser);

    }
}
