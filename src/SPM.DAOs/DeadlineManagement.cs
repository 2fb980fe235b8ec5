/*
 * Reads and writes DEADLINE rows via a LINQ to SQL context; Add and Delete submit at once, while
 * Save flushes whatever that context already tracks.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.Entities;
using SPM.DAOs.IManager;
namespace SPM.DAOs.Manager
{
    public class DeadlineManagement : IDeadlineManagement
    {
        /// <summary>
        /// Each instance has its own context, so entities changed before Save must be loaded
        /// through this same instance.
        /// </summary>
        private SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        #region IDeadlineManagement Members

        public IEnumerable<DEADLINE> GetAll()
        {
            return ctx.DEADLINEs.ToList();
        }
        public DEADLINE GetById(int deadlineid)
        {
            return ctx.DEADLINEs.SingleOrDefault(a => a.DEADLINE_ID == deadlineid);
        }
        public void Add(DEADLINE deadline)
        {
            ctx.DEADLINEs.InsertOnSubmit(deadline);
            ctx.SubmitChanges();
        }
        public void Delete(long deadlineID)
        {
            // Single throws if no row, or more than one, has this id.
            var p = ctx.DEADLINEs.Single(u => u.DEADLINE_ID == deadlineID);
            ctx.DEADLINEs.DeleteOnSubmit(p);
            ctx.SubmitChanges();
        }
        public void Save(DEADLINE deadline)
        {
            ctx.SubmitChanges();
        }
        #endregion
    }
}
