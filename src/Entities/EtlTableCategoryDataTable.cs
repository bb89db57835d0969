/*
 * Link row placing one data table in one category at a given Order, so a table may sit in several
 * categories.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTableCategoryDataTable : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public UInt32 DataTableId { get; set; }
        public UInt32 TableCategoryId { get; set; }
        public int Order { get; set; }

        public virtual EtlDataTable DataTable { get; set; }

        public virtual EtlTableCategory TableCategory { get; set; }
    }
}
