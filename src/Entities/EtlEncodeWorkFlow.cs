/*
 * A workflow entry for one encode, with a remark and an integer status, linked by the encode's
 * string value.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeWorkFlow : EtlBaseEntity
    {
        public UInt32 WorkFlowId { get; set; }
        public string Remark { get; set; }
        public int Status { get; set; }
        public string Encode { get; set; }

        public virtual EtlEncode EtlEncode { get; set; }
    }
}
