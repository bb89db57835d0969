/*
 * Carries a field-level query condition together with the main table and the query and condition
 * field lists used to analyse it.
 */
using System.Collections.Generic;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdFieldConditionAnalysisField : IConditionAnalysisField
    {
        public List<EtlJoinField> QueryFields { get; set; }
        public List<EtlJoinField> ConditionFields { get; set; }
        public EtlJoinTable MainTable { get; set; }
        public WdFieldQueryCondition Condition { get; set; }
    }
}
