/*
 * Link row joining a category id to an index code, so one index can sit in many categories, each
 * at its own Order.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEconomyIndexCategoryEconomyIndex : EtlBaseEntity
    {
        public UInt32 EconomyIndexCategoryId { get; set; }
        public string EconomyIndexCode { get; set; }
        public Int32 Order { get; set; }

        public virtual EtlEconomyIndexCategory EconomyIndexCategory { get; set; }
        public virtual EtlEconomyIndex EconomyIndex { get; set; }
    }
}
