/*
 * Binds one data table field to an evaluation under a parameter name, with an sbyte
 * NullDataHandleType kept per binding.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEvalDataTableField : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public UInt32 EvalDataId { get; set; }
        public UInt32 DataTableFieldId { get; set; }
        public string ParamName { get; set; }
        public SByte NullDataHandleType { get; set; }

        public virtual EtlEvalData EvalData { get; set; }
        public virtual EtlDataTableField DataTableField { get; set; }
    }
}
