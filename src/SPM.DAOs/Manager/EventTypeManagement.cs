/*
 * Reads and writes TYPEEVENT rows keyed by TYPE_ID through a LINQ to SQL data context that lives
 * as long as the instance; Add and Delete submit immediately.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;

using SPM.Entities;
using System.Data.Linq;

namespace SPM.DAOs.Manager
{
    public class EventTypeManagement : IEventTypeManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<TYPEEVENT> GetAll()
        {
            return ctx.TYPEEVENTs.ToList();
        }

        public TYPEEVENT GetById(int id)
        {
            return ctx.TYPEEVENTs.SingleOrDefault(a => a.TYPE_ID == id);
        }

        public void Add(TYPEEVENT tEvent)
        {
            ctx.TYPEEVENTs.InsertOnSubmit(tEvent);
            ctx.SubmitChanges();
        }

        public void Delete(long tEventId)
        {
            // Throws InvalidOperationException if no type has this id, so nothing is deleted.
            var del = ctx.TYPEEVENTs.Single(u => u.TYPE_ID == tEventId);
            ctx.TYPEEVENTs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(TYPEEVENT tEvent)
        {
            // Writes every pending change in this instance's context; the passed entity is written
            // only if it was loaded through it.
            ctx.SubmitChanges();
        }
    }
}
