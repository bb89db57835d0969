/*
 * A workflow record for an item named by its string UniversalId, with a type option, integer
 * status, creator id and name, and a remark.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlUniversalWorkflow : EtlBaseEntity
    {
        public UInt32 WorkflowId { get; set; }
        public string UniversalId { get; set; }
        public UniversalWorkflowTypeOption Type { get; set; }
        public int Status { get; set; }
        public UInt32 CreatorId { get; set; }
        public string CreatorName { get; set; }
        public string Remark { get; set; }
    }
}
