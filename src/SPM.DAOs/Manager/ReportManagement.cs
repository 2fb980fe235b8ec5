/*
 * Reads and writes REPORT rows keyed by REPORT_ID through a LINQ to SQL data context that lives as
 * long as the instance; Add and Delete submit immediately.
 */
using System.Collections.Generic;
using System.Linq;
using SPM.DAOs.IManager;

using SPM.Entities;
using System.Data.Linq;

namespace SPM.DAOs.Manager
{
    public class ReportManagement : IReportManagement
    {
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();

        public IEnumerable<REPORT> GetAll()
        {
            return ctx.REPORTs.ToList();
        }

        public REPORT GetById(int id)
        {
            // Returns null for an unknown id and throws if several rows share it.
            return ctx.REPORTs.SingleOrDefault(a => a.REPORT_ID == id);
        }

        public void Add(REPORT report)
        {
            ctx.REPORTs.InsertOnSubmit(report);
            ctx.SubmitChanges();
        }

        public void Delete(long reportId)
        {
            var del = ctx.REPORTs.Single(u => u.REPORT_ID == reportId);
            ctx.REPORTs.DeleteOnSubmit(del);
            ctx.SubmitChanges();
        }

        public void Save(REPORT report)
        {
            // The argument is unused; edits made to reports fetched from this instance are what
            // get written.
            ctx.SubmitChanges();
        }
    }
}
