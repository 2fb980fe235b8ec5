/*
 * Wraps ROLE storage in one LINQ to SQL context kept per instance; Add and Delete submit
 * immediately.
 */
using SPM.Entities;
using System.Linq;
using System;
using System.Data.Linq;
using System.Collections.Generic;


namespace SPM.DAOs.Manager
{
    public class TypeUserManager : IManager.ITypeUserManager
    {
        private SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<ROLE> GetAll()
        {
            return ctx.ROLEs.ToList();
        }

        public ROLE GetById(int id)
        {
            // Returns null when no role matches; throws if several do.
            return ctx.ROLEs.SingleOrDefault(a => a.ROLE_ID == id);
        }

        public void Add(ROLE tUser)
        {
            ctx.ROLEs.InsertOnSubmit(tUser);
            ctx.SubmitChanges();
        }

        public void Delete(long tUserId)
        {
            // Single throws when the id is missing, so nothing gets deleted.
            var tUser = ctx.ROLEs.Single(u => u.ROLE_ID == tUserId);
            ctx.ROLEs.DeleteOnSubmit(tUser);
            ctx.SubmitChanges();
        }

        public void Save(ROLE tUser)
        {
            ctx.SubmitChanges();
        }

    }
}
