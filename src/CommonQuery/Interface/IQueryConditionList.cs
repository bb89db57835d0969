/*
 * Contract for query conditions carrying List, the field short names to return.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    public interface IQueryConditionList
    {
        /// <summary>
        /// 显示字段英文简称
        /// </summary>
        public List<string> List { get; set; }

    }
}
