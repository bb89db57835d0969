using System.ComponentModel;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 数据转换操作枚举
    /// </summary>
    public enum EtlTransitionHandleOption : int
    {
        /// <summary>
        /// 复制
        /// </summary>
        [Description("复制")]
        Option1Copy = 1,

        /// <summary>
        /// 沪深证券代码
        /// </summary>
        [Description("沪深证券代码")]
        Option2HsStockCode = 2,

        /// <summary>
        /// 沪深报表类型
        /// </summary>
        [Description("沪深报表类型")]
        Option3HsReportType = 3,

        /// <summary>
        /// 沪深报表类型编码
        /// </summary>
        [Description("沪深报表类型编码")]
        Option4HsReportTypeCode = 4,

        /// <summary>
        /// 标准股票代码转股票简称
        /// </summary>
        [Description("云鉴标准股票代码转股票简称")]
        Option5StockNameForMtStockCode = 5,

        /// <summary>
        /// 标准股票代码转证券ID
        /// </summary>
        [Description("云鉴标准股票代码转云鉴证券ID")]
        Option6MtStockIdForMtStockCode = 6,

        /// <summary>
        /// Wind公司Id转MT标准股票代码
        /// </summary>
        [Description("Wind公司Id转MT标准股票代码")]
        Option7WdsHsStockCodeForWindCompCode = 7,

        /// <summary>
        /// Wind公司Id转股票简称
        /// </summary>
        [Description("Wind公司Id转股票简称")]
        Option8WdsHsStockNameForWindCompCode = 8,

        /// <summary>
        /// Wind报表类型代码转报表类型名称
        /// </summary>
        [Description("Wind报表类型代码转报表类型名称")]
        Option9WindStatementTypeNameForWindStatementTypeCode = 9,

        /// <summary>
        /// 8位数字日期转日期
        /// </summary>
        [Description("8位数字日期转日期")]
        Option10DateForNumber8Date = 10,
    }
}
