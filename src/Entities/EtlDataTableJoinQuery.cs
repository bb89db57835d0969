/*
 * A named join query whose content holds display fields and join items; many data tables can
 * reference the same query through DataTables.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableJoinQuery : EtlBaseEntity
    {
        public UInt32 DataTableJoinQueryId { get; set; }

        public String Name { get; set; }

        public EtlDataTableJoinQueryContent Content { get; set; }


        public virtual ICollection<EtlDataTable> DataTables { get; set; }
        
    }
}
