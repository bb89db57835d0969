/*
 * Marks one data table field for use in an event model data entry, with sbyte flags for target,
 * unique key and published; both sides are held by id and navigation.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEventModelDataField : EtlBaseEntity
    {
        public UInt32 EventModelDataFieldId { get; set; }

        public UInt32 EventModelDataId { get; set; }

        public UInt32 DataTableFieldId { get; set; }

        public SByte IsTarget { get; set; }

        public SByte IsUniquekey { get; set; }

        public SByte IsPublished { get; set; }

        public virtual EtlEventModelData EventModelData { get; set; }

        public virtual EtlDataTableField DataTableField { get; set; }
    }
}
