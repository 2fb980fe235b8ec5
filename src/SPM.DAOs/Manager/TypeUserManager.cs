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

        public IEnumerable<TypeUser> GetAll()
        {
            return ctx.TypeUsers.ToList();
        }

        public TypeUser GetById(int id)
        {
            return ctx.TypeUsers.SingleOrDefault(a => a.ID == id);
        }

        public void Add(TypeUser tUser)
        {
            ctx.TypeUsers.InsertOnSubmit(tUser);
            ctx.SubmitChanges();
        }

        public void Delete(long tUserId)
        {
            var tUser = ctx.TypeUsers.Single(u => u.ID == tUserId);
            ctx.TypeUsers.DeleteOnSubmit(tUser);
            ctx.SubmitChanges();
        }

        public void Save(TypeUser tUser)
        {
            ctx.SubmitChanges();
        }

    }
}
