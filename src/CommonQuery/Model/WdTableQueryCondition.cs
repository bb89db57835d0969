using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Fields are referenced by numeric ids, not names. Current and Psize are unvalidated here.
    /// Lists left null mean the request omitted that part.
    /// </summary>
    public class WdTableQueryCondition
    {
        /// <summary>
        /// 表id
        /// </summary>
        public uint TableId { get; set; }

        /// <summary>
        /// 结果字段
        /// </summary>
        public List<uint> Fields { get; set; }

        /// <summary>
        /// 条件参数
        /// </summary>
        public List<WdConditionTableFieldItem> Where { get; set; }

        /// <summary>
        /// 排序参数
        /// </summary>
        public List<WdConditionTableFieldSortItem> Sort { get; set; }

        /// <summary>
        /// 分组参数
        /// </summary>
        public List<WdConditionTableAggregationItem> Aggregation { get; set; }

        /// <summary>
        /// 群分方式
        /// </summary>
        public List<uint> AggregationBy { get; set; }
        /// <summary>
        /// Join链表
        /// </summary>
        public List<WdTableQueryJoinItem> Joins { get; set; }

        /// <summary>
        /// 页数
        /// </summary>
        public int Current { get; set; }

        /// <summary>
        /// 每页显示数量
        /// </summary>
        public int Psize { get; set; }
    }

    /// <summary>
    /// Aggregation on a field id. An unset State is Option0Def.
    /// </summary>
    public class WdConditionTableAggregationItem
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public uint FieldId { get; set; }

        /// <summary>
        /// 分组方式:max,min,avg,sum,count
        /// </summary>
        public WdGroupOptions State { get; set; }

        /// <summary>
        /// 分组后展示值
        /// </summary>
        public WdGroupValueOptions ValState { get; set; }
    }

    /// <summary>
    /// Condition on a field id. The meaning of Value depends on State.
    /// </summary>
    public class WdConditionTableFieldItem
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public uint FieldId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public WdWhereOptions State { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// Sort on a field id.
    /// </summary>
    public class WdConditionTableFieldSortItem
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public uint FieldId { get; set; }

        /// <summary>
        /// 排序方式:ascending升序，descending降序
        /// </summary>
        public WdSortOptions State { get; set; }
    }

    /// <summary>
    /// One joined table with its own result fields. OnWith pairs are equality conditions.
    /// </summary>
    public class WdTableQueryJoinItem
    {
        /// <summary>
        /// Join方式
        /// </summary>
        public WdTableQueryJoinOption JoinOption { get; set; }

        /// <summary>
        /// JoinTable
        /// </summary>
        public uint TableId { get; set; }

        /// <summary>
        /// 结果字段
        /// </summary>
        public List<uint> Fields { get; set; }

        /// <summary>
        /// On Equal条件
        /// </summary>
        public List<WdTableQueryJoinOnWith> OnWith { get; set; }
    }

    /// <summary>
    /// Each side carries both a name and an id. Nothing here ties the two together, so callers must
    /// keep them consistent.
    /// </summary>
    public class WdTableQueryJoinOnWith
    {
        /// <summary>
        /// 左侧字段英文简称
        /// </summary>
        public string LeftName { get; set; }

        /// <summary>
        /// 左侧字段ID
        /// </summary>
        public uint Left { get; set; }

        /// <summary>
        /// 右侧字段英文简称
        /// </summary>
        public string RightName { get; set; }

        /// <summary>
        /// 右侧字段ID
        /// </summary>
        public uint Right { get; set; }
    }
}
