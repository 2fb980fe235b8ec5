/*
 * Contract for listing, finding, adding, deleting and saving REPORT records by id.
 */
using System.Collections.Generic;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IReportManagement
    {
        IEnumerable<REPORT> GetAll();
        REPORT GetById(int id);
        void Add(REPORT report);
        void Delete(long reportId);
        void Save(REPORT report);
    }
}
