/*
 * A named parameter value of one parameter type, optionally grouped into a combination through the
 * nullable EncodeParamCombinationId.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeParam : EtlBaseEntity
    {
        public UInt32 EncodeParamId { get; set; }
        public UInt32? EncodeParamCombinationId { get; set; }
        public UInt32 EncodeParamTypeId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public virtual EtlEncodeParamType EncodeParamType { get; set; }

        public virtual EtlEncodeParamCombination EncodeParamCombination { get; set; }
    }
}
