/*
 * Contract for query conditions that carry WhereOrArrayAnd, a list of WdQueryWhere groups rather
 * than one flat list.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    public interface IQueryConditionWhereOrArrayAnd
    {
        /// <summary>
        /// 或者条件数组并且
        /// </summary>
        public List<List<WdQueryWhere>> WhereOrArrayAnd { get; set; }
    }
}
