/*
 * A task set on one data table for an account, with a remark and a status option; its to-do
 * entries point back through DataTableTaskId and are gathered in TaskTodos.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableTask : EtlBaseEntity
    {
        public UInt32 DataTableTaskId { get; set; }
        public UInt32 DataTableId { get; set; }
        public UInt32 AccountId { get; set; }
        public string Remark { get; set; }
        public EtlDataTableTaskStatusOptions Status { get; set; }
        public virtual EtlDataTable DataTable { get; set; }

        public virtual ICollection<EtlDataTableTaskTodo> TaskTodos { get; set; }
    }
}
