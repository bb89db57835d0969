using PRIRONOR.PACKAGE.ETLEFENTITY;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// Security record keyed by the string StockId. Null list and delist dates mean the values are
    /// unknown or not applicable.
    /// </summary>
    public class MtStock : EtlBaseEntity
    {
        /// <summary>
        /// 证券ID
        /// </summary>
        public string StockId { get; set; }

        /// <summary>
        /// 内部证券代码
        /// </summary>
        public string MtStockCode { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
	
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// Wind公司ID
        /// </summary>
        public string WindCompanyId { get; set; }
        

        /// <summary>
        /// 聚源证券内部代码
        /// </summary>
        public string GilInnerCode { get; set; }
        

        /// <summary>
        /// 聚源公司代码
        /// </summary>
        public string GilCompanyCode { get; set; }
        

        /// <summary>
        /// 省
        /// </summary>
        public string Province { get; set; }
        

        /// <summary>
        /// 市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 成立日期
        /// </summary>
        public DateTime? FoundDate { get; set; }
        

        /// <summary>
        /// 公司类型
        /// </summary>
        public string CompType { get; set; }
        

        /// <summary>
        /// 国家/地区
        /// </summary>
        public string Country { get; set; }
        

        /// <summary>
        /// 企业性质
        /// </summary>
        public string CompanyType { get; set; }
        

        /// <summary>
        /// 国际证券识别编码
        /// </summary>
        public string ISIN { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeMarket { get; set; }
        

        /// <summary>
        /// 上市板块名称
        /// </summary>
        public string ExchangePlate { get; set; }
        

        /// <summary>
        /// 最新上市状态
        /// </summary>
        public string ListedState { get; set; }

        /// <summary>
        /// 公司全称(中文)
        /// </summary>
        public string CompanyName { get; set; }
        

        /// <summary>
        /// 公司全称(英文)
        /// </summary>
        public string CompanyNameEng { get; set; }
        

        /// <summary>
        /// 上市板块类型
        /// </summary>
        public string ExchangePlateType { get; set; }

        /// <summary>
        /// 初始上市日期
        /// </summary>
        public DateTime? ListDate { get; set; }
        

        /// <summary>
        /// 终止上市日期
        /// </summary>
        public DateTime? DeListDate { get; set; }
        

        /// <summary>
        /// 货币代码
        /// </summary>
        public string CrncyCode { get; set; }

        /// <summary>
        /// 公司名拼音
        /// </summary>
        public string PinYin { get; set; }
        

        /// <summary>
        /// 是否为“陆港通”标的
        /// </summary>
        public decimal IsShsc { get; set; }

        /// <summary>
        /// 证券类型
        /// </summary>
        public MtStockTypeOption Type { get; set; }

        /// <summary>
        /// 关联机构
        /// </summary>
        public uint? OrganizationId { get; set; }

        /// <summary>
        /// 关联股票
        /// </summary>
        public uint? RelevanceId { get; set; }

        /// <summary>
        /// Enum status, separate from the string ListedState.
        /// </summary>
        public MtStockStatusOption Status { get; set; }

        /// <summary>
        /// Optional: OrganizationId is nullable.
        /// </summary>
        public virtual MtOrganization Organization { get; set; }

        public virtual ICollection<MtStockCategoryStock> CategoryStocks { get; set; }
    }
}
