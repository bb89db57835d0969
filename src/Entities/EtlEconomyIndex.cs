/*
 * An economy index keyed by a string code, with name, content and an optional type; categories
 * reach it through EtlEconomyIndexCategoryEconomyIndex link rows.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEconomyIndex : EtlBaseEntity
    {
        public string EconomyIndexCode { get; set; }
        public string EconomyIndexName { get; set; }

        public string Content { get; set; }

        public UInt32? EconomyIndexTypeId { get; set; }

        public virtual EtlEconomyIndexType EconomyIndexType { get; set; }
        public virtual ICollection<EtlEconomyIndexCategoryEconomyIndex> EconomyIndexCategoryEconomyIndex { get; set; }
    }
}
