/*
 * A named category of economy indexes; its members are listed through link rows that also carry an
 * order.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEconomyIndexCategory : EtlBaseEntity
    {
        public UInt32 EconomyIndexCategoryId { get; set; }
        public string EconomyIndexCategoryName { get; set; }

        public virtual ICollection<EtlEconomyIndexCategoryEconomyIndex> EconomyIndexCategoryEconomyIndex { get; set; }
    }
}
