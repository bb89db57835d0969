using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Query against a named database and collection. Unlike the table query, this one declares
    /// page validation attributes, with Current allowed to be 0 and Psize at least 1.
    /// </summary>
    public class WdFieldQueryCondition
    {
        /// <summary>
        /// 数据库名
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        /// 集合名（类似表Sheet名）
        /// </summary>
        public string CollectionName { get; set; }

        /// <summary>
        /// 条件参数
        /// </summary>
        public List<WdConditionField> Where { get; set; }

        /// <summary>
        /// 或者条件参数
        /// </summary>
        public List<WdConditionField> WhereOr { get; set; }

        /// <summary>
        /// 或者和并且条件参数
        /// </summary>
        public List<List<WdConditionField>> WhereOrArrayAnd { get; set; }

        /// <summary>
        /// 排序参数
        /// </summary>
        public List<WdConditionSort> Sort { get; set; }

        /// <summary>
        /// 分组参数
        /// </summary>
        public List<WdConditionGroup> AGGField { get; set; }

        /// <summary>
        /// 显示所需要的字段名
        /// </summary>
        public List<string> GPBField { get; set; }

        /// <summary>
        /// 屏蔽所需要的字段名
        /// </summary>
        public List<string> FilterField { get; set; }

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
    }
}
