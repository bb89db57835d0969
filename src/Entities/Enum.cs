/*
 * Defines the option sets for base-table (底表) parameters, categories and workflow states. The
 * parameter types group their values by tens: plain inputs at 10 to 15, choices at 21 and 22, and
 * the report-period picker at 31.
 */
using System.ComponentModel;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 底表参数类型
    /// </summary>
    public enum EtlEncodeParamTypeOption
    {
        [Description("通用输入框")]
        Option10UniversalInput = 10,
        [Description("搜索输入框")]
        Option11SearchInput = 11,
        [Description("数字输入框")]
        Option12NumberInput = 12,
        [Description("日期输入框")]
        Option13DateInput = 13,
        [Description("年月输入框")]
        Option14YearMonthInput = 14,
        [Description("年份输入框")]
        Option15YearInput = 15,
        [Description("单项选择")]
        Option21SingleChoice = 21,
        [Description("多项选择")]
        Option22MultipleChoice = 22,
        [Description("报告期选择")]
        Option31ReportPeriodChoice = 31,
    }
    /// <summary>
    /// 底表分类类型
    /// </summary>
    public enum EncodeCategoryTypeOption
    {
        [Description("显示逻辑")]
        Option0Show = 0,
        [Description("勾稽关系")]
        Option1Relation = 1,
        [Description("计算构成")]
        Option2Calculate = 2,
    }
    /// <summary>
    /// 底表工作流状态
    /// </summary>
    public enum EncodeWorkFlowOption
    {
        /// <summary>
        /// Workflow states have no labels and use hundred-based codes from 101 to 501; 0 is not a
        /// member, so a zero value is unnamed.
        /// </summary>
        Option101None = 101,
        Option102EditNone = 102,
        Option201Processed = 201,
        Option202CancelCalculate = 202,
        Option301Calculating = 301,
        Option401CalculateDone = 401,
        Option501Archived = 501,
    }
}
