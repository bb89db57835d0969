/*
 * A stock category that forms a tree: each node points to its parent and lists its children, and
 * it owns stock memberships through MtStockCategoryStock rows.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class MtStockCategory : EtlBaseEntity
    {
        public uint StockCategoryId { get; set; }
        public string StockCategoryName { get; set; }
        public string Code { get; set; }
        public string ParentCode { get; set; }
        public uint? AccountId { get; set; }
        /// <summary>
        /// Nullable, so a top-level category can carry no parent id.
        /// </summary>
        public uint? ParentCategoryId { get; set; }
        public MtStockCategoryType Type { get; set; }

        public virtual MtStockCategory Parent { get; set; }
        public virtual ICollection<MtStockCategory> Children { get; set; }
        public virtual ICollection<MtStockCategoryStock> CategoryStocks { get; set; }
    }
}
