/*
 * Defines the security type, security review status and security category option sets, each stored
 * as an integer and, where present, labelled with a Chinese DescriptionAttribute.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// E0103000020000|证券类型
    /// </summary>
    public enum MtStockTypeOption
    {
        /// <summary>
        /// Values run 1 to 7 with no 0 member, so an unset security type holds an unnamed value.
        /// </summary>
        [Description("A股")]
        Option1StockA = 1,
        [Description("B股")]
        Option2StockB = 2,
        [Description("H股")]
        Option2StockH = 3,
        [Description("港股")]
        Option4StockHK = 4,
        [Description("美股")]
        Option5StockUSA = 5,
        [Description("基金")]
        Option6FUND = 6,
        [Description("债券")]
        Option7BOND = 7,
    }
    /// <summary>
    /// E0103000010000|证券状态
    /// </summary>
    public enum MtStockStatusOption
    {
        /// <summary>
        /// Status codes are hundred-based: 101 and 102 share the 100 range, then 201 awaits review,
        /// 301 is approved and 401 is archived.
        /// </summary>
        [Description("未处理")]
        Option101Untreated = 101,

        [Description("撤销归档")]
        Option102RevocationArchived = 102,

        [Description("待审核")]
        Option201WaitReview = 201,

        [Description("审核通过")]
        Option301ReviewPass = 301,

        [Description("已归档")]
        Option401Archived = 401,
    }

    /// <summary>
    /// Category 0 is the only non-system value; the system categories for market, territory and
    /// industry sit at 1001 to 1003.
    /// </summary>
    public enum MtStockCategoryType
    {
        Option0AccountCategory = 0,
        /// <summary>
        /// 市场分类（交易所）
        /// </summary>
        Option1001SystemCategoryMarket = 1001,
        /// <summary>
        /// 地域
        /// </summary>
        Option1002SystemCategoryTerritory = 1002,
        /// <summary>
        /// 行业
        /// </summary>
        Option1003SystemCategoryIndustry = 1003,
    }
}
