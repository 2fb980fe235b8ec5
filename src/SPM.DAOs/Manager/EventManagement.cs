/*
 * Reads and writes EVENT rows through one LINQ to SQL data context that lives as long as the
 * instance; Add and Delete submit immediately.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;

using SPM.Entities;
using System.Data.Linq;

namespace SPM.DAOs.Manager
{
    public class EventManagement : IEventManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<EVENT> GetAll()
        {
            return ctx.EVENTs.ToList();
        }

        public EVENT GetById(int id)
        {
            // Returns null when no event has this id, and throws if several do.
            return ctx.EVENTs.SingleOrDefault(a => a.EVENT_ID == id);
        }

        public void Add(EVENT eve)
        {
            ctx.EVENTs.InsertOnSubmit(eve);
            ctx.SubmitChanges();
        }

        public void Delete(long eventId)
        {
            var del = ctx.EVENTs.Single(u => u.EVENT_ID == eventId);
            ctx.EVENTs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(EVENT eve)
        {
            // The argument is not used: only changes to entities loaded through this instance's
            // context are written.
            ctx.SubmitChanges();
        }
    }
}
