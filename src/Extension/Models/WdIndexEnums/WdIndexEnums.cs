/*
 * Defines the index-calculation option sets: flag arguments, operand and return types, built-in
 * actions and workflow status flags. IndexArgs and IndexWorkflowStatus are flag enums whose
 * members are powers of two. Several of them can therefore be stored in one integer and tested
 * with bitwise AND or HasFlag.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums
{
    /// <summary>
    /// StockCode | ReportingPeriod is 1 + 4 = 5; such a combined value has no DescriptionAttribute
    /// of its own, since labels sit on single members only.
    /// </summary>
    [Flags()]
    public enum IndexArgs
    {
        [Description("证券代码")]
        StockCode = 1,
        [Description("合并类型")]
        MergeType = 2,
        [Description("报告期")]
        ReportingPeriod = 4,
    }

    public enum AlgorithmOperandType
    {
        /// <summary>
        /// Empty uses -1, leaving 0 for Index, so an unset operand type reads as Index, not Empty.
        /// </summary>
        [Description("空")]
        Empty = -1,
        [Description("指标")]
        Index = 0,
        [Description("字符串")]
        String = 1,
        [Description("数值")]
        Number = 2,
        [Description("时间")]
        DateTime = 3,
        [Description("方法")]
        Action = 4,
        [Description("自定义指标")]
        CustomIndex = 5,
        [Description("数字数组")]
        DoubleArray = 10,
        [Description("字符数组")]
        StringArray = 11,
        [Description("时间数组")]
        DateTimeArray = 12,
    }

    public enum IndexReturnType
    {
        [Description("字符串")]
        String = 0,
        [Description("日期")]
        DateTime = 1,
        [Description("数字")]
        Number = 2,
    }

    public enum IndexAction
    {
        /// <summary>
        /// Each label gives the action's argument list in parentheses, and an ellipsis marks the
        /// actions that take any number of values.
        /// </summary>
        [Description("保留小数位(原数值,位数)")]
        KeepPlaces = 0,
        [Description("求绝对值(原数值)")]
        Abs = 1,
        [Description("时间格式化(原时间,yyyy-MM-dd)")]
        DateTimeFormat = 2,
        [Description("求平均值(数值...)")]
        Average = 3,
        [Description("求和(数值...)")]
        Sum = 4,
        [Description("最大值(数值...)")]
        Max = 5,
        [Description("最小值(数值...)")]
        Min = 6,
        [Description("阶乘(原数值)")]
        Factorial = 7,
        [Description("优先用合并上期(指标)")]
        PrecedenceMergePrevious = 8,
        [Description("三元运算符(条件 , ture指标 , false指标)")]
        TernaryOperation = 9,
    }

    [Flags()]
    public enum IndexWorkflowStatus
    {
        /// <summary>
        /// A value such as ViewPendingBySubmit | ViewPendingByEditIndex is 2 + 4 = 6, and
        /// HasFlag(ViewPendingByEditIndex) is true for it.
        /// </summary>
        [Description("待提交")]
        SubmitPending = 1,
        [Description("待审核")]
        ViewPendingBySubmit = 2,
        [Description("待审核，修改了指标")]
        ViewPendingByEditIndex = 4,
        [Description("待审核，修改了百科")]
        ViewPendingByEditWiki = 8,
        [Description("审核通过")]
        ViewPass = 16,
        [Description("审核不通过")]
        ViewReject = 32,
    }
}
