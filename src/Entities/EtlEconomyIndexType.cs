/*
 * A named type of economy index; indexes point at it through their nullable EconomyIndexTypeId.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEconomyIndexType : EtlBaseEntity
    {
        public UInt32 EconomyIndexTypeId { get; set; }
        public string EconomyIndexTypeName { get; set; }

        public virtual ICollection<EtlEconomyIndex> EtlEconomyIndexs { get; set; }
    }
}
