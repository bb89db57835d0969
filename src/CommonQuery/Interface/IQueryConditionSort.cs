/*
 * Contract for query conditions carrying a Sort list of WdQuerySort entries, each an encode plus
 * direction.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    public interface IQueryConditionSort
    {
        /// <summary>
        /// 排序
        /// </summary>
        public List<WdQuerySort> Sort { get; set; }
    }
}
