/*
 * A named group of evaluation modes, linked from each mode's nullable EvalModeTypeId.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEvalModeType : EtlBaseEntity
    {
        public UInt32 EvalModeTypeId { get; set; }
        public string Name { get; set; }

        public virtual ICollection<EtlEvalMode> EvalMode { get; set; }
    }
}
