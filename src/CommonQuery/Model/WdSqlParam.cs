using MySqlConnector;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Carries a built SQL statement with its bound MySqlConnector parameters, plus the database
    /// name and connection string to run it against.
    /// </summary>
    public class WdSqlParam
    {
        /// <summary>
        /// 查询封装好SQL
        /// </summary>
        public string Sql { get; set; }

        /// <summary>
        /// Sql绑定参数
        /// </summary>
        public List<MySqlParameter> Params { get; set; }

        /// <summary>
        /// 查询数据库名称
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        /// 上下文链接
        /// </summary>
        public string ConnStr { get; set; }
    }

    /// <summary>
    /// Identifies one stock's report. MergeType holds a single code letter, D or H, as its own
    /// comment lists.
    /// </summary>
    public class WdStock
    {
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 股票名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 报告期
        /// </summary>
        public DateTime ReportDate { get; set; }

        /// <summary>
        /// 合并类型-D-单证，H-合证
        /// </summary>
        public string MergeType { get; set; }
    }
}
