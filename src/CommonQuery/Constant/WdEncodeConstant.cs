namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant
{
    /// <summary>
    /// Encoded field and dataset codes. The A-share statement types use F91 to F94 and the Hong
    /// Kong ones F81 to F83. Changing a value breaks stored queries that refer to it.
    /// </summary>
    public class WdEncodeConstant
    {
        /// <summary>
        /// A股利润类型
        /// </summary>
        public const string HS_FINANCE_DATA1 = "F91";

        /// <summary>
        /// A股资产负债类型
        /// </summary>
        public const string HS_FINANCE_DATA2 = "F92";

        /// <summary>
        /// A股现金流量类型
        /// </summary>
        public const string HS_FINANCE_DATA3 = "F93";

        /// <summary>
        /// A股财务指标类型
        /// </summary>
        public const string HS_FINANCE_INDEX = "F94";

        /// <summary>
        /// 港股利润类型
        /// </summary>
        public const string HK_FINANCE_DATA1 = "F81";

        /// <summary>
        /// 港股资产负债类型
        /// </summary>
        public const string HK_FINANCE_DATA2 = "F82";

        /// <summary>
        /// 港股现金流量类型
        /// </summary>
        public const string HK_FINANCE_DATA3 = "F83";

        /// <summary>
        /// 股票代码
        /// </summary>
        public const string STOCK_CODE = "F90001V";

        /// <summary>
        /// 债券代码
        /// </summary>
        public const string E01001001V = "E01001001V";

        /// <summary>
        /// 股票名称
        /// </summary>
        public const string STOCK_NAME = "F90002V";

        /// <summary>
        /// 上市日期
        /// </summary>
        public const string IPO_DATE = "F90003D";

        /// <summary>
        /// 报表类型
        /// </summary>
        public const string STATEMENT_TYPE = "F91997V";

        /// <summary>
        /// 报表类型码
        /// </summary>
        public const string STATEMENT_TYPE_CODE = "F91998V";

        /// <summary>
        /// 报告期
        /// </summary>
        public const string REPORT_DATE = "F91996D";

        /// <summary>
        /// 交易市场
        /// </summary>
        public const string EXCHANGE = "F90006V";

        /// <summary>
        /// 助记符
        /// </summary>
        public const string SPELL = "F90004V";

        /// <summary>
        /// 证监会行业分级一级行业名称
        /// </summary>
        public const string INDUSTRY_CSRC_LEVEL1_NAME = "F90012V";

        /// <summary>
        /// 证监会行业分级二级行业名称
        /// </summary>
        public const string INDUSTRY_CSRC_LEVEL2_NAME = "F90013V";

        /// <summary>
        /// 证监会行业分级一级行业代码
        /// </summary>
        public const string INDUSTRY_CSRC_LEVEL1_CODE = "F90014V";

        /// <summary>
        /// 证监会行业分级二级行业代码
        /// </summary>
        public const string INDUSTRY_CSRC_LEVEL2_CODE = "F90015V";

        /// <summary>
        /// 申万行业一级代码
        /// </summary>
        public const string INDUSTRY_SW_LEVEL1_CODE = "F90016V";

        /// <summary>
        /// 申万一级行业名称
        /// </summary>
        public const string INDUSTRY_SW_LEVEL1_NAME = "F90017V";

        /// <summary>
        /// 申万二级行业代码
        /// </summary>
        public const string INDUSTRY_SW_LEVEL2_CODE = "F90018V";

        /// <summary>
        /// 申万二级行业名称
        /// </summary>
        public const string INDUSTRY_SW_LEVEL2_NAME = "F90019V";

        /// <summary>
        /// 申万三级行业代码
        /// </summary>
        public const string INDUSTRY_SW_LEVEL3_CODE = "F90020V";

        /// <summary>
        /// 申万三级行业名称
        /// </summary>
        public const string INDUSTRY_SW_LEVEL3_NAME = "F90021V";

        /// <summary>
        /// 指数根编码
        /// </summary>
        public const string CUSTOM_INDEX_ROOT = "PCI";
    }
}
