/*
 * Reads and writes MILESTONE rows and SETDAYSENDMAIL rows through one shared LINQ to SQL data
 * context that lives as long as the instance. Both tables follow the same pattern: adds and
 * deletes submit immediately, and lookups return null on no match. The save methods submit
 * whatever the context is tracking, including pending changes to the other table.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;

using SPM.Entities;
using System.Data.Linq;

namespace SPM.DAOs.Manager
{
    public class MilestonesManagement : IMilestonesManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<MILESTONE> GetAll()
        {
            return ctx.MILESTONEs.ToList();
        }

        public MILESTONE GetById(int id)
        {
            return ctx.MILESTONEs.SingleOrDefault(a => a.MILESTONE_ID == id);
        }

        public void Add(MILESTONE mile)
        {
            ctx.MILESTONEs.InsertOnSubmit(mile);
            ctx.SubmitChanges();
        }

        public void Delete(long mileId)
        {
            // Throws InvalidOperationException when no milestone has this id.
            var del = ctx.MILESTONEs.Single(u => u.MILESTONE_ID == mileId);
            ctx.MILESTONEs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(MILESTONE mile)
        {
            ctx.SubmitChanges();
        }

        public void AddDay(SETDAYSENDMAIL sd)
        {
            ctx.SETDAYSENDMAILs.InsertOnSubmit(sd);
            ctx.SubmitChanges();
        }

        public SETDAYSENDMAIL GetByIdSetDaySendMail(int id)
        {
            return ctx.SETDAYSENDMAILs.SingleOrDefault(a => a.SET_DAY_ID == id);
        }
        public IEnumerable<SETDAYSENDMAIL> GetAllSetDaySendMail()
        {
            return ctx.SETDAYSENDMAILs.ToList();
        }

        public void DeleteSetDay(long setdayID)
        {
            var del = ctx.SETDAYSENDMAILs.Single(u => u.SET_DAY_ID == setdayID);
            ctx.SETDAYSENDMAILs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        /// <summary>
        /// Because the context is shared, this also writes any pending MILESTONE edits, just as
        /// Save writes SETDAYSENDMAIL edits.
        /// </summary>
        public void SaveSetDay(SETDAYSENDMAIL sd)
        {
            ctx.SubmitChanges();
        }
    }
}
