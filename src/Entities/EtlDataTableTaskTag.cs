/*
 * Joins a data table to a task tag for one account, keeping both ids beside their navigations so a
 * table can carry many tags.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableTaskTag : EtlBaseEntity
    {
        public UInt32 DataTableTaskTagId { get; set; }
        public UInt32 DataTableId { get; set; }
        public UInt32 TableTaskTagId { get; set; }
        public UInt32 AccountId { get; set; }


        public virtual EtlDataTable DataTable { get; set; }
        public  virtual EtlTableTaskTag TableTaskTag { get; set; }
    }
}
