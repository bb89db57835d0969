/*
 * Carries one paged, encode-based query request: the fields to return, plain, OR and grouped where
 * lists, sort order, group-by fields, join style and page position. Through its interfaces, each
 * part can be handled on its own, while WhereAndArrayOr, ConditionKey, paging and QueryTag are
 * reachable only through the class itself. QueryTag is skipped by Newtonsoft serialization, so it
 * has to be set in code and is never read from JSON.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Paging is checked by data annotations against the number's text. Current must be digits
    /// only, so 0 passes and -1 fails. Psize must start with 1-9, so 0 fails and 20 passes.
    /// DataTableWay stays Inner when a request omits it.
    /// </summary>
    public class WdEncodeQueryCondition : BaseOperand, IQueryConditionList, IQueryConditionWhere, IQueryConditionWhereOr, IQueryConditionWhereOrArrayAnd, IQueryConditionSort, IQueryConditionGPBField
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
        /// 或者条件
        /// </summary>
        public List<WdQueryWhere> WhereOr { get; set; }

        /// <summary>
        /// 或者条件数组并且
        /// </summary>
        public List<List<WdQueryWhere>> WhereOrArrayAnd { get; set; }

        /// <summary>
        /// 和或条件
        /// </summary>
        public List<List<WdQueryWhere>> WhereAndArrayOr { get; set; }  

        /// <summary>
        /// 排序
        /// </summary>
        public List<WdQuerySort> Sort { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        public List<string> GPBField { get; set; }

        /// <summary>
        /// 页数
        /// </summary>
        [Required(ErrorMessage = "请输入当前页索引")]
        [RegularExpression("^[0-9]\\d*$", ErrorMessage = "当前页索引只能输入大于等于0的数字")]
        public int Current { get; set; }

        /// <summary>
        /// 每页显示数量
        /// </summary>
        [Required(ErrorMessage = "请输入每页显示数")]
        [RegularExpression("^[1-9]\\d*$", ErrorMessage = "每页显示数只能输入大于等于1的数字")]
        public int Psize { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        [JsonIgnore]
        public string QueryTag { get; set; }
    }
}
