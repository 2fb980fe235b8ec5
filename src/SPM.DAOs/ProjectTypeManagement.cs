/*
 * Handles PROJECT_TYPE persistence through its own LINQ to SQL context; lookups and deletes match
 * on PROJECT_TYPE_ID, and Add and Delete commit at once.
 */
using System.Collections.Generic;
using System.Linq;

using SPM.Entities;
using SPM.DAOs.IManager;
namespace SPM.DAOs.Manager
{
    public class ProjectTypeManagement : IProjectTypeManagement
    {
        /// <summary>
        /// Not shared with other managers, so PROJECT_TYPE entities loaded by another instance are
        /// not saved by this one.
        /// </summary>
        private SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        #region IProjectTypeManagement Members

        public IEnumerable<PROJECT_TYPE> GetAll()
        {
            return ctx.PROJECT_TYPEs.ToList();
        }
        public PROJECT_TYPE GetById(int id)
        {
            // Null when no type has this id.
            return ctx.PROJECT_TYPEs.SingleOrDefault(a => a.PROJECT_TYPE_ID == id);
        }
        public void Add(PROJECT_TYPE pro)
        {
            ctx.PROJECT_TYPEs.InsertOnSubmit(pro);
            ctx.SubmitChanges();
        }
        public void Delete(long projectTypeId)
        {
            var p = ctx.PROJECT_TYPEs.Single(u => u.PROJECT_TYPE_ID == projectTypeId);
            ctx.PROJECT_TYPEs.DeleteOnSubmit(p);
            ctx.SubmitChanges();
        }
        public void Save(PROJECT_TYPE pro)
        {
            ctx.SubmitChanges();
        }
        #endregion
    }
}
