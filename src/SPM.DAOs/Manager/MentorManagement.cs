/*
 * Reads and writes MENTOR rows through a LINQ to SQL data context that lives as long as the
 * instance; rows are looked up and deleted by PROJECT_ID, and Add and Delete submit immediately.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;

using SPM.Entities;
using System.Data.Linq;

namespace SPM.DAOs.Manager
{
    public class MentorManagement : IMentorManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<MENTOR> GetAll()
        {
            return ctx.MENTORs.ToList();
        }

        public MENTOR GetById(int id)
        {
            // Matches on PROJECT_ID, so SingleOrDefault throws if a project has more than one
            // mentor and returns null if it has none.
            return ctx.MENTORs.SingleOrDefault(a => a.PROJECT_ID == id);
        }

        public void Add(MENTOR mentor)
        {
            ctx.MENTORs.InsertOnSubmit(mentor);
            ctx.SubmitChanges();
        }

        public void Delete(long projectId)
        {
            var del = ctx.MENTORs.Single(u => u.PROJECT_ID == projectId);
            ctx.MENTORs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(MENTOR mentor)
        {
            ctx.SubmitChanges();
        }
    }
}
