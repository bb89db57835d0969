/*
 * An evaluation record that uses one mode; its field bindings sit in EvalDataDataTableField, while
 * DataTableFields holds a single EtlDataTableField rather than a collection.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEvalData : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public string Desc { get; set; }

        public UInt32 EvalModeId { get; set; }

        public virtual EtlEvalMode EvalMode { get; set; }

        public virtual ICollection<EtlEvalDataTableField> EvalDataDataTableField { get; set; }

        public virtual EtlDataTableField DataTableFields { get; set; }
    }
}
