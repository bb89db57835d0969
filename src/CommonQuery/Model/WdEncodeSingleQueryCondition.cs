using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Lighter form of the paged query with only list, where and sort. Current and Psize carry no
    /// validation attributes here, so zero or negative values reach the caller unchecked.
    /// </summary>
    public class WdEncodeSingleQueryCondition : BaseOperand, IQueryConditionList, IQueryConditionWhere, IQueryConditionSort
    {
        /// <summary>
        /// Group key，用于大盘趋势数据库查询，查询key固定即英文.s
        /// </summary>
        public string ConditionKey { get; set; }

        /// <summary>
        /// 字段列表
        /// </summary>
        public List<string> List { get; set; }

        /// <summary>
        /// 目标字段
        /// </summary>
        public DataTableWay DataTableWay { get; set; } = DataTableWay.Inner;

        /// <summary>
        /// 条件
        /// </summary>
        public List<WdQueryWhere> Where { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public List<WdQuerySort> Sort { get; set; }

        /// <summary>
        /// 页数
        /// </summary>
        public int Current { get; set; }

        /// <summary>
        /// 每页显示数量
        /// </summary>
        public int Psize { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        [JsonIgnore]
        public string QueryTag { get; set; }
    }
}
