/*
 * Contract for query conditions that carry Where, a flat list of WdQueryWhere filter entries.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    public interface IQueryConditionWhere
    {
        /// <summary>
        /// 条件
        /// </summary>
        public List<WdQueryWhere> Where { get; set; }
    }
}
