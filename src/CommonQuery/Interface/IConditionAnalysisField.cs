using System.Collections.Generic;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    /// <summary>
    /// 对象范围
    /// </summary>
    public interface IConditionAnalysisField
    {
        /// <summary>
        /// 查询字段
        /// </summary>
        List<EtlJoinField> QueryFields { get; set; }
        
        /// <summary>
        /// 条件字段
        /// </summary>
        List<EtlJoinField> ConditionFields { get; set; }

        /// <summary>
        /// 主表
        /// </summary>
        EtlJoinTable MainTable { get; set; }
    }
}
