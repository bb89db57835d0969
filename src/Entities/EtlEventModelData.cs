/*
 * Ties an event model to one data table, with sbyte Pattern and Required values and the set of
 * table fields it uses.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEventModelData : EtlBaseEntity
    {
        /// <summary>
        /// EventModelDataFields starts as an empty HashSet, so adding fields to a new instance
        /// needs no null check.
        /// </summary>
        public EtlEventModelData()
        {
            EventModelDataFields = new HashSet<EtlEventModelDataField>();
        }

        public UInt32 EventModelDataId { get; set; }

        public UInt32 EventModelId { get; set; }

        public UInt32 DataTableId { get; set; }

        public SByte Pattern { get; set; }

        public SByte Required { get; set; }

        public virtual EtlEventModel EventModel { get; set; }

        public virtual EtlDataTable DataTable { get; set; }

        public virtual ICollection<EtlEventModelDataField> EventModelDataFields { get; set; }
    }
}
