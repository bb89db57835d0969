/*
 * Declares enums in three namespaces. These cover parameter value kinds for encode extensions,
 * sort, join, where and group options for common-query models, and event format types for
 * entities.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode
{
    /// <summary>
    /// 数据参数值选项 
    /// </summary>
    public enum EtlParameterValueOptions
    {
        /// <summary>
        /// Option0None is 0, the value of an unset parameter option; the other members are numbered
        /// 1 to 8 in declaration order.
        /// </summary>
        Option0None = 0,
        Option1Input = 1,
        Option2Radio = 2,
        Option3Multiple = 3,
        Option4HsReportPeriod = 4,
        Option5Date = 5,
        Option6DateTime = 6,
        Option7Number = 7,
        Option8HsStock = 8,
    }
}

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Only 1 and 2 are named, so 0, the value of an unset sort, is neither ascending nor
    /// descending.
    /// </summary>
    public enum WdSortOptions
    {
        SortOption1Asc = 1,
        SortOption2Desc = 2,
    }
    /// <summary>
    /// 链接符合
    /// </summary>
    public enum WdTableQueryJoinOption
    {
        /// <summary>
        /// 默认左链接
        /// </summary>
        DefaultLeft = 0,
        /// <summary>
        /// DefaultLeft takes 0, so an unset join falls back to a left join; Right, Inner and Full
        /// follow at 1 to 3.
        /// </summary>
        Right = 1,
        Inner = 2,
        Full = 3,
    }
    /// <summary>
    /// Condition codes run 1 to 11 with no 0 member; codes 1 to 7 carry the same names and numbers
    /// as EtlWhereOptions.
    /// </summary>
    public enum WdWhereOptions
    {
        WhereOption1Eq = 1,
        WhereOption2Ct = 2,
        WhereOption3Gt = 3,
        WhereOption4Ge = 4,
        WhereOption5Lt = 5,
        WhereOption6Le = 6,
        WhereOption7Isd = 7,
        WhereOption8InConstant = 8,
        WhereOption9NotInConstant = 9,
        WhereOption10NotEq = 10,
        WhereOption11NotCt = 11,
    }
    public enum WdGroupValueOptions
    {
        Option0Def = 0,
        Option1Date_y_m_d = 1,
        Option2Date_y_m = 2,
        Option3Date_y = 3,
        Option4Date_Y_m_d = 4,
        Option5Date_Y_m = 5,
        Option6Date_Y = 6,
    }
}

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// E0102030060000|指标事件格式化类型
    /// </summary>
    public enum EventFormatType
    {
        /// <summary>
        /// 固定时间
        /// </summary>
        Fixation = 0,
        /// <summary>
        /// 底表时间（不明确的事件）
        /// </summary>
        Encode = 1,
    }
    /// <summary>
    /// E0102030070000|事件格式化值选项
    /// </summary>
    public enum EventFormatValueOption
    {
        /// <summary>
        /// DefaultNone at 0 is the value an unset event format value holds.
        /// </summary>
        DefaultNone = 0,
        DateOptionYMD = 1,
        DateOptionReportPeriod = 2,
    }
}
