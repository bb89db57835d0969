/*
 * Groups parameters under a name; encodes pick a combination through their
 * EncodeParamCombinationId, so one combination can serve many encodes.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeParamCombination : EtlBaseEntity
    {
        public UInt32 EncodeParamCombinationId { get; set; }
        public String CombinationName { get; set; }

        public virtual ICollection<EtlEncodeParam> EncodeParams { get; set; }
        public virtual ICollection<EtlEncode> Encodes { get; set; }
    }
}
