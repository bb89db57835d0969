/*
 * One to-do entry under a data table task, with its own account, name, remark and sbyte status,
 * linked back through DataTableTaskId.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableTaskTodo : EtlBaseEntity
    {
        public UInt32 DataTableTaskTodoId { get; set; }
        public UInt32 DataTableTaskId { get; set; }
        public UInt32 AccountId { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        public sbyte Status { get; set; }
        public virtual EtlDataTableTask DataTableTask { get; set; }
    }
}
