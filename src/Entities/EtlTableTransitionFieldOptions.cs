using System.ComponentModel;
using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

/// <summary>
/// Per-column correction applied during a run. Values come from declaration order, not the OptionN
/// prefix, so Option4BondCodeAmend is 5. Any stored values shift if members are reordered or
/// inserted above the end.
/// </summary>
public enum EtlTableTransitionFieldOptions
{
    /// <summary>
    /// 默认复制
    /// </summary>
    [Description("默认复制")]
    [Color("dark")]
    Option0DefaultCopy,
    /// <summary>
    /// 沪深证券代码修正
    /// </summary>
    [Description("沪深证券代码修正")]
    [Color("dark")]
    Option1HsStockCodeAmend,
    /// <summary>
    /// 港股证券代码修正
    /// </summary>
    [Description("港股证券代码修正")]
    [Color("dark")]
    Option2HKStockCodeAmend,
    /// <summary>
    /// 美股证券代码修正
    /// </summary>
    [Description("美股证券代码修正")]
    [Color("dark")]
    Option3USAStockCodeAmend,
    /// <summary>
    /// 基金证券代码修正
    /// </summary>
    [Description("基金证券代码修正")]
    [Color("dark")]
    Option4FundCodeAmend,
    /// <summary>
    /// 债券证券代码修正
    /// </summary>
    [Description("债券证券代码修正")]
    [Color("dark")]
    Option4BondCodeAmend,

}
