/*
 * Reads and writes ROLE rows keyed by ROLE_ID through a LINQ to SQL data context that lives as
 * long as the instance; Add and Delete submit immediately.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;

using SPM.Entities;
using System.Data.Linq;

namespace SPM.DAOs.Manager
{
    public class TypeUserManagement : ITypeUserManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<ROLE> GetAll()
        {
            return ctx.ROLEs.ToList();
        }

        public ROLE GetById(int id)
        {
            return ctx.ROLEs.SingleOrDefault(a => a.ROLE_ID == id);
        }

        public void Add(ROLE tUser)
        {
            ctx.ROLEs.InsertOnSubmit(tUser);
            ctx.SubmitChanges();
        }

        public void Delete(long tUserId)
        {
            // Throws InvalidOperationException if the id matches no role.
            var del = ctx.ROLEs.Single(u => u.ROLE_ID == tUserId);
            ctx.ROLEs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(ROLE tUser)
        {
            // Only changes to roles loaded through this instance's context are written; the
            // argument is not used.
            ctx.SubmitChanges();
        }
    }
}
