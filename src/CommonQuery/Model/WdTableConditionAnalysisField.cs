/*
 * Carries a table-level query condition with its main table, optional joined tables and field
 * lists. GetAllFields gathers the join fields of the main table and then those of each joined
 * table, and caches the result.
 */
using System.Collections.Generic;
using System.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdTableConditionAnalysisField : IConditionAnalysisField
    {
        public List<EtlJoinField> QueryFields { get; set; }
        public List<EtlJoinField> ConditionFields { get; set; }
        public EtlJoinTable MainTable { get; set; }
        public List<EtlJoinTable> JoinTables { get; set; }
        public WdTableQueryCondition Condition { get; set; }

        public List<EtlJoinField> GetAllFields()
        {
            // The list is built once, on the first call, so later changes to MainTable or
            // JoinTables are not seen. MainTable must be set before that first call.
            if (_allFields == null)
            {
                _allFields = new List<EtlJoinField>();

                _allFields.AddRange(MainTable.JoinField);

                if (JoinTables != null)
                {
                    _allFields.AddRange(JoinTables.SelectMany(e => e.JoinField).ToList());
                }
            }

            return _allFields;
        }

        private List<EtlJoinField> _allFields = null;
    }
}
