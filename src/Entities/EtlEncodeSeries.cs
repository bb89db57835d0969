/*
 * A named series with a remark; encode categories join it through their nullable EncodeSeriesId
 * and are listed in EncodeCategory.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeSeries : EtlBaseEntity
    {
        public UInt32 EncodeSeriesId { get; set; }
        public string SeriesName { get; set; }
        public string Remark { get; set; }

        public virtual ICollection<EtlEncodeCategory> EncodeCategory { get; set; }
    }
}
