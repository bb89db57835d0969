/*
 * Link row joining an encode's string Code to a category's numeric code, with an Order for the
 * encode inside that category.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeCategoryEncode : EtlBaseEntity
    {
        public string Code { get; set; }

        public UInt32 CategoryCode { get; set; }

        public int Order { get; set; }

        public virtual EtlEncode Encode { get; set; }

        public virtual EtlEncodeCategory EncodeCategory { get; set; }

    }
}
