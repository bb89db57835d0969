/*
 * Combines a list of where clauses with a list of unsigned limit values.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData
{
    public class EtlQueryCondition
    {
        public List<EtlQueryWhere> Where { get; set; }

        public List<uint> Limit { get; set; }
    }
}
