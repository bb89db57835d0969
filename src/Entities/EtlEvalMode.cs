/*
 * A named evaluation mode with a mode string, typed content and an optional mode type; evaluation
 * records using it are listed in EvalData.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEvalMode : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public string Name { get; set; }
        public string Mode { get; set; }
        public UInt32? EvalModeTypeId { get; set; }
        public EtlEvalModeContent Content { get; set; }
        public virtual EtlEvalModeType EvalModeType { get; set; }

        public virtual ICollection<EtlEvalData> EvalData { get; set; }
    }
}
