/*
 * A tag with short and full names; data tables carry it through EtlDataTableTaskTag rows, one per
 * table and account.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTableTaskTag : EtlBaseEntity
    {
        public UInt32 TableTaskTagId { get; set; }
        public String ShortName { get; set; }
        public String Name { get; set; }

        public virtual ICollection<EtlDataTableTaskTag> DataTableTaskTag { get; set; }
    }
}
