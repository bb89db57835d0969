/*
 * Holds the inputs for analysing an encode-based query condition: the condition, its encodes, a
 * state value, the main table and two field lists. AllFields merges the query and condition fields
 * into one list with no repeated Id.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using System.Collections.Generic;
using System.Linq;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdEncodeConditionAnalysisField : IConditionAnalysisField
    {
        public string ComputeParamName { get; set; }

        public WdEncodeQueryCondition Condition { get; set; }

        public List<EtlEncode> Encodes { get; set; }
        public WdEncodeAnalysisConditionState State { get; set; }

        public List<EtlJoinField> QueryFields { get; set; }

        public List<EtlJoinField> ConditionFields { get; set; }

        public EtlJoinTable MainTable { get; set; }

        public List<EtlJoinField> AllFields
        {
            get
            {
                var lst = new List<EtlJoinField>();

                lst.AddRange(QueryFields);
                lst.AddRange(ConditionFields);


                // Query fields are added before condition fields, and the list is rebuilt on every
                // read. Both lists must be set, since AddRange throws on null.
                return lst.DistinctBy(it => it.Id).ToList();
            }
        }
    }
}
