/*
 * One log row for a data table, with message, exception detail, Int32 Update and Add counts and a
 * creation time; unlike the other types here it has no EtlBaseEntity base.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTransitionDataLog
    {
        public Int32 Id { get; set; }
        public string Message { get; set; }
        public string ExceptionDetail { get; set; }

        public Int32 Update { get; set; }

        public Int32 Add { get; set; }

        public UInt32 DataTableId { get; set; }

        public DateTime CreateDate { get; set; }

        public virtual EtlDataTable DataTable { get; set; }
    }
}
