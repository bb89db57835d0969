/*
 * Contract for query conditions that carry WhereOr, a flat list of WdQueryWhere entries meant as
 * alternatives.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    public interface IQueryConditionWhereOr
    {
        /// <summary>
        /// 或者条件
        /// </summary>
        public List<WdQueryWhere> WhereOr { get; set; }
    }
}
