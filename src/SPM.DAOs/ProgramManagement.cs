/*
 * Persists PROGRAM rows with a LINQ to SQL context created per instance; GetAll materializes the
 * whole table into a list, and writes reach the database on SubmitChanges.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.Entities;
using SPM.DAOs.IManager;
namespace SPM.DAOs.Manager
{
    public class ProgramManagement : IProgramManagement
    {
        private SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        #region IProgramManagement Members

        public IEnumerable<PROGRAM> GetAll()
        {
            return ctx.PROGRAMs.ToList();
        }
        public PROGRAM GetById(int id)
        {
            return ctx.PROGRAMs.SingleOrDefault(a => a.PROGRAM_ID == id);
        }
        public void Add(PROGRAM pro)
        {
            ctx.PROGRAMs.InsertOnSubmit(pro);
            ctx.SubmitChanges();
        }
        public void Delete(long proId)
        {
            // Throws when the id matches no PROGRAM row, or more than one.
            var p = ctx.PROGRAMs.Single(u => u.PROGRAM_ID == proId);
            ctx.PROGRAMs.DeleteOnSubmit(p);
            ctx.SubmitChanges();
        }
        /// <summary>
        /// Commits every change ctx tracks; pro itself is not read.
        /// </summary>
        public void Save(PROGRAM pro)
        {
            ctx.SubmitChanges();
        }
        #endregion
    }
}
