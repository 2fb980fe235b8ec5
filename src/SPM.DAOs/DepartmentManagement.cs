/*
 * Gives CRUD access to DEPARTMENT rows through one LINQ to SQL context per instance; each Add or
 * Delete commits straight away.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.Entities;
using SPM.DAOs.IManager;
namespace SPM.DAOs.Manager
{
    public class DepartmentManagement : IDepartmentManagement
    {
        private SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        #region IDepartmentManagement Members

        public IEnumerable<DEPARTMENT> GetAll()
        {
            return ctx.DEPARTMENTs.ToList();
        }
        public DEPARTMENT GetById(int id)
        {
            // SingleOrDefault yields null for an unknown id and throws when several rows share the
            // id.
            return ctx.DEPARTMENTs.SingleOrDefault(a => a.DEPARTMENT_ID == id);
        }
        public void Add(DEPARTMENT de)
        {
            ctx.DEPARTMENTs.InsertOnSubmit(de);
            ctx.SubmitChanges();
        }
        public void Delete(long deId)
        {
            var p = ctx.DEPARTMENTs.Single(u => u.DEPARTMENT_ID == deId);
            ctx.DEPARTMENTs.DeleteOnSubmit(p);
            ctx.SubmitChanges();
        }
        public void Save(DEPARTMENT de)
        {
            // The argument is unused; every pending change tracked by ctx is submitted.
            ctx.SubmitChanges();
        }
        #endregion
    }
}
