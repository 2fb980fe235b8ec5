/*
 * Data-access contract covering two record kinds, MILESTONE rows and SETDAYSENDMAIL rows, each
 * with its own list, lookup by int id, add, delete by long id and save methods.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IMilestonesManagement
    {
        IEnumerable<MILESTONE> GetAll();
        MILESTONE GetById(int id);
        void Add(MILESTONE mile);
        void Delete(long mileId);
        void Save(MILESTONE mile);
        IEnumerable<SETDAYSENDMAIL> GetAllSetDaySendMail();
        SETDAYSENDMAIL GetByIdSetDaySendMail(int id);
        void AddDay(SETDAYSENDMAIL sd);
        void DeleteSetDay(long setdayID);
        void SaveSetDay(SETDAYSENDMAIL sd);
    }
}
