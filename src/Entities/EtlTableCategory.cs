/*
 * A tree of table categories: ParentId and Parent reach the parent, Children holds sub-categories,
 * and DWId ties it to a warehouse. Tables join a category through EtlTableCategoryDataTable rows.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTableCategory : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public String Name { get; set; }
        public UInt32? ParentId { get; set; }
        public UInt32? DWId { get; set; }
        public int Order { get; set; }

        public EtlTableCategory Parent { get; set; }

        public EtlDataWarehouse DataWarehouse { get; set; }

        public virtual ICollection<EtlTableCategory> Children { get; set; }

        public virtual ICollection<EtlTableCategoryDataTable> TableCategoryDataTables { get; set; }
    }
}
